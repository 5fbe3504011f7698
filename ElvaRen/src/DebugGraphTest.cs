/*
 * Feeds a new graph a sine wave each frame, spanning its default -1 to 1 range.
 */
using UnityEngine;

public class DebugGraphTest: MonoBehaviour
{
    private DebugGraph graph;
    void Start() {
        graph = new DebugGraph();
    }
    void Update() {		
        graph.AddValue( Mathf.Sin( Time.time * 5.0f ) );
    }
}
