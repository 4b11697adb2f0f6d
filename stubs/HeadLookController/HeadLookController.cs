// Stand-in for HeadLookController, the Unity example script that turns a character's head towards a
// point. The game only finds and removes it on the characters it builds, so it holds no behaviour.
using UnityEngine;

/// <summary>
/// Empty body: unlike the Unity example script, this one never turns the character's head.
/// </summary>
public class HeadLookController : MonoBehaviour
{
}
