/*
 * Holds the textures assigned in the inspector and looks them up either by list index or by
 * case-insensitive name, using a lowercase-keyed dictionary built in Awake.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Zentenix
{
    public class TextureStocker : MonoBehaviourExtends
    {
        public List<Texture> Textures;
	    
        Dictionary<string, Texture> nameDictonary;

        public override void Awake()
        {
            nameDictonary = new Dictionary<string, Texture>();
            foreach (Texture tex in Textures)
            {
                if (tex)
                {
                    // A later texture with the same lowercased name replaces an earlier one, and
                    // null entries are skipped.
                    this.nameDictonary[tex.name.ToLower()] = tex;
                }
            }
        }

        public Texture GetTexture(int id)
        {
            return Textures[id];
        }

        public Texture GetTexture(string texName)
        {
            Texture texture;
            return this.nameDictonary.TryGetValue(texName.ToLower(), out texture) ? texture : null;
        }
    }
}
