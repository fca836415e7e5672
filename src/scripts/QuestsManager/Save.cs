using System.Collections.Generic;
using UnityEngine;

namespace Zalmera
{
    [System.Serializable] // Ensures that Unity knows to look at the values of this class when saving it
    public sealed class Save
    {
        // List save values here
        public Dictionary<string, int> intDictionary = new Dictionary<string, int>();
        public Dictionary<string, float> floatDictionary = new Dictionary<string, float>();
        public Dictionary<string, string> stringDictionary = new Dictionary<string, string>();
        public Dictionary<string, bool> boolDictionary = new Dictionary<string, bool>();

        // If you don't explicitly initalise your values here,
        // Unity will make some assumptions when you load this class for the first time.
        public Save()
        {
            intDictionary.Add("intKey", 0);
            floatDictionary.Add("floatKey", 0f);
            stringDictionary.Add("stringKey", "empty");
            boolDictionary.Add("boolKey", false);
        }
    }
}
