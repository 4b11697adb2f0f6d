/*
 * Declares an empty MonoBehaviour named TipUi, with no fields or behaviour.
 */
using UnityEngine;

public class TipUi : MonoBehaviour {
    
}
