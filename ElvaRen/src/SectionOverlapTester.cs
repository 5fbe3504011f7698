using System.Collections.Generic;
using UnityEngine;

using ElvaRen.LevelSections;

//this class if just for checking/ testing in a single level the overlap count.
public class SectionOverlapTester : MonoBehaviour
{
	public List<LevelSectionDatabaseEntry> Entries;
	void Start()
	{	
		// Runs the overlap check once, at start, on the entries assigned in the inspector.
		LevelSectionDatabaseEntry.CheckSpatialOverlap(Entries);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
