/*
 * Debug helper that, while tracing is on, appends this object's world position to a 256-capacity
 * CircularBuffer each LateUpdate and draws consecutive points as gizmo lines.
 */
using System.Diagnostics;

using UnityEngine;

namespace Zentenix
{
	public class PositionTracer : MonoBehaviour
	{
		CircularBuffer<Vector3>		lines;
		bool lineUpdated;

		void Awake()
		{
			lines = new CircularBuffer<Vector3>( 256 );
			lineUpdated = false;
		}

	    // Use this for initialization
	    void Start()
		{
	    }


		void LateUpdate()
	    {
			if( lineUpdated ){
				lines.Enqueue( this.transform.position );
			}
	    }
		
		void OnDrawGizmos()
		{
			int count = lines.Count;
			if( count > 1 ){
				for( int i=0;i<count-1;++i ){
					Gizmos.DrawLine( lines[i], lines[i+1] );
				}
			}
		}
		
		void Trace( bool enable )
		{
			lineUpdated = enable;
			if( lineUpdated ){
				// Enabling clears old points so each trace starts fresh, while disabling keeps
				// them for drawing.
				lines.Clear();
			}
		}

		
		[ Conditional( "UNITY_EDITOR" ) ]
		static public void AddTracer( GameObject go )
		{
			go.AddComponent<PositionTracer>();
		}
		
		[ Conditional( "UNITY_EDITOR" ) ]
		static public void Trace( GameObject go, bool enable )
		{
			// SendMessage reaches the private Trace(bool) by name, and both static helpers compile
			// away unless UNITY_EDITOR is defined.
			go.SendMessage( "Trace", enable );
		}
		
	}
}
