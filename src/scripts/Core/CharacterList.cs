/*
 * Holds an inspector-assigned array of UICharacter entries and has no logic.
 */
using UnityEngine;

namespace Zalmera
{
    public class CharacterList : MonoBehaviour
    {
        public UICharacter[] Characters;
    }
}
