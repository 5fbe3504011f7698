/*
 * Empty marker component; a camera controller on the same GameObject checks for it.
 */
using UnityEngine;

public class AllowHideObscuring:MonoBehaviour {

}
