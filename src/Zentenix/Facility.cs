/*
 * Unity component storing two public integers, which Unity serializes so they can be edited in the
 * Inspector.
 */
using UnityEngine;

namespace Zentenix
{
    public class Facility : MonoBehaviour {
        public int id;
        public int array;
    }
}
