/*
 * Keeps each group's expanded flag in a static dictionary keyed by Id, so a new instance with the
 * same Id reads back the last value that was set.
 */
using System.Collections.Generic;

namespace PrefabEvolution
{
    [System.Serializable]
    public class ExposedPropertyGroup : BaseExposedData
    {
        public static Dictionary<int, bool> expandedDict = new Dictionary<int, bool>();
        private bool expandedLoaded;
        private bool expanded = true;

        public bool Expanded {
            get {
                if(!expandedLoaded) {
                    // An Id with no entry sets expanded to false, not its initial true.
                    expandedDict.TryGetValue(Id, out expanded);
                    expandedLoaded = true;
                }
                return expanded;
            }
            set {
                if(value == expanded) return;
                if(!expandedDict.ContainsKey(Id)) expandedDict.Add(Id, true);
                expandedDict[Id] = value;
                expanded = value;
            }
        }
    }
}
