// Stand-in for the Android share plug-in on the menu's Share object: it only says that the share
// sheet was asked for.
using UnityEngine;

public class Share : MonoBehaviour
{
	void CallSharePlug ()
	{
		PlayerLoop.Trace ("Share: share sheet asked for");
	}
}
