/*
 * Holds one static instance, exposed through getInstance, and nothing else.
 */
using UnityEngine;

public class WarnManager : MonoBehaviour {
	
	static WarnManager mWarnManager = new WarnManager();
	public static WarnManager getInstance(){return mWarnManager;}
	
}
