// Stand-in for the 2D Toolkit plug-in (tk2d), which can't be had here: sprites, text meshes and
// animated sprites with blank art, only the members that the game's scripts call.
using UnityEngine;

public struct tk2dSpriteDefinition
{
	public string name;
}

public class tk2dSprite : MonoBehaviour
{
	public Color color = Color.white;
	public tk2dSpriteDefinition CurrentSprite;
	public void SetSprite(string name) { CurrentSprite.name = name; }
}

public class tk2dTextMesh : MonoBehaviour
{
	public string text = "";
	public Color color = Color.white;
	public void Commit() { }
}

// Each clip is blank art of 4 frames shown at ClipFps frames a second, played once; the last frame
// is named "over", as the game's art names a clip's hit frame.
public class tk2dAnimatedSprite : tk2dSprite
{
	public float ClipFps = 10;
	string clip;
	float time;
	bool playing;

	public void Play(string name)
	{
		clip = name;
		time = 0;
		playing = true;
		SetSprite(name + "0");
	}
	public void Play() { if (clip != null) playing = true; }
	public void Stop() { playing = false; }
	public bool IsPlaying(string name) { return playing && clip == name; }

	void Update()
	{
		if (!playing) return;
		time += Time.deltaTime;
		int frame = (int)(time * ClipFps);
		if (frame >= 4) { playing = false; return; }
		SetSprite(frame == 3 ? "over" : clip + frame);
	}
}
