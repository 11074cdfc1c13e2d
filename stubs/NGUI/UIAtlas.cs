// Stand-in for NGUI 2.x UIAtlas, written from its callers: an atlas asset, which none of the
// scripts reads into; Resources.Load finds none here.
using UnityEngine;

public class UIAtlas : MonoBehaviour { }
