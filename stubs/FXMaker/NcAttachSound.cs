// Stand-in for FXMaker's NcAttachSound: effects carry it to play a sound; Game.cs and ParticleEffect.cs
// only set its volume. Nothing is played here.
using UnityEngine;

public class NcAttachSound : MonoBehaviour
{
	public float m_fVolume = 1;
}
