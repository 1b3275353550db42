/*
 * A component whose Start and Update hooks are both empty.
 */
using UnityEngine;

public class RotateMenu : MonoBehaviour
{
	#region monobehaviour
	void Start()
    {
		
	}

	void Update()
    {
		
	}
	#endregion monobehaviour
}
