/*
 * Rejects candidate level sections that would overlap sections already placed or the end pitstop.
 * Narrow rebuilds the placed chain: the start pitstop first, then each earlier solver variable's
 * current value. Each section is placed at the product of the end-node transforms of every section
 * before it. Each remaining domain value of the narrowed variable is then tested at the end of
 * that chain, and any overlap removes it with Disallow. Two static counters record how many
 * rejections were found.
 */
using System.Collections.Generic;
using ElvaRen.Framework.CSPSolver;
using UnityEngine;

namespace ElvaRen.LevelSections
{

	public class SpatialOverlapConstraint : Constraint
	{
		/// <summary>
		/// Static, so the counts are shared by every instance; the constructor resets both to zero.
		/// </summary>
		public static int overlapsDetected = 0;
		public static int overlapsDetectedWithEndPitstop;
		
		LevelSectionDatabaseEntry startPitstop;
		LevelSectionDatabaseEntry endPitstop;
		public SpatialOverlapConstraint(LevelSectionDatabaseEntry startPitstop, LevelSectionDatabaseEntry endPitstop)
		{
			overlapsDetected = 0;
			overlapsDetectedWithEndPitstop = 0;
			this.startPitstop = startPitstop; 
			this.endPitstop = endPitstop;
		}

		public override bool Narrow(Solver solver, Variable variable)
		{	 
			var levelSectionsData = new List<LevelSectionDatabaseEntry>();
			var matrixList = new List<Matrix4x4>();
			Matrix4x4 matrix = Matrix4x4.identity;
			
			//Add the start pitstop
			levelSectionsData.Add(startPitstop);
			matrixList.Add(matrix);
			
			// Each next section starts where the previous one ends, so the first variable is
			// placed at the start pitstop's end transform.
			matrix *= startPitstop.data.EndNodeTransformMatrix;
			
			//Add all previous constraints/ variables that have been set.
			foreach(Variable var in solver.Variables)
			{
				// Stops at the first variable with no current value or at the variable being
				// narrowed, so only earlier assigned variables form the chain.
				if(var.CurrentEnumerator == null) break;
				if(var == variable) break;
				
				LevelSectionDatabaseEntry header = var.GetDomainValue<LevelSectionDatabaseEntry>(var.CurrentEnumerator.Current);
				
				levelSectionsData.Add(header);
				matrixList.Add(matrix);
				
				matrix *= header.data.EndNodeTransformMatrix;
			}

			if(variable != null)
			{
				foreach (int allowed in variable)
				{
					LevelSectionDatabaseEntry newSectionHeader = variable.GetDomainValue<LevelSectionDatabaseEntry>(allowed);
					
					for(int i = 0; i < levelSectionsData.Count; i++)
					{
						// The candidate sits at the chain's end transform, and section i sits at
						// its own recorded transform.
						int otherIndex = newSectionHeader.CheckSpatialOverlap(levelSectionsData[i], matrix, matrixList[i]);
						if(otherIndex != -1) 
						{
							overlapsDetected++;
							variable.Disallow(allowed);
						}
						else
						{
							//Check if this section interferes with the end pitstop
							levelSectionsData.Add(newSectionHeader);
							Matrix4x4 matrixEnd = matrix *  newSectionHeader.data.EndNodeTransformMatrix;
							// The end pitstop is placed after the candidate and tested against
							// placed section i.
							otherIndex = endPitstop.CheckSpatialOverlap(levelSectionsData[i], matrixEnd, matrixList[i]);
							if(otherIndex != -1) 
							{
								overlapsDetectedWithEndPitstop++;
								variable.Disallow(allowed);
							}
							levelSectionsData.RemoveAt(levelSectionsData.Count-1);
						}
					}
					
					//Check if the candidate itself interferes with the end pitstop
					if(endPitstop.CheckSpatialOverlap(newSectionHeader, matrix * newSectionHeader.data.EndNodeTransformMatrix, matrix) != -1)
					{
						overlapsDetectedWithEndPitstop++;
						variable.Disallow(allowed);
					}
					
				}
			}
			// Always returns true; narrowing only removes values through Disallow.
			return true;
		}
	}

}
