/*
 * Narrows a level section variable's domain so it keeps only sections that may connect to the
 * section chosen for the variable before it.
 */
using ElvaRen.Framework.CSPSolver;

namespace ElvaRen.LevelSections
{
  public class CategoryBlacklistConstraint : Constraint
  {
    #region implemented abstract members of Constraint

    public override bool Narrow (Solver solver, Variable variable)
    {
      LevelSectionDatabaseEntry previous = null;

      // Walks variables in solver order. previous ends up as the value of the last variable before
      // this one, and the walk stops at the first variable with no current choice, which leaves
      // previous null.
      foreach (var v in solver.Variables)
      {
        if (v.CurrentEnumerator == null || v == variable)
        {
          break;
        }

        previous = v.GetDomainValue<LevelSectionDatabaseEntry>(v.CurrentEnumerator.Current);
      }

      if (variable != null && previous != null)
      {
        foreach (var idx in variable)
        {
          var value = variable.GetDomainValue<LevelSectionDatabaseEntry>(idx);

          if (!LevelSectionData.CheckConnectionAllowed(previous, value))
          {
            variable.Disallow(idx);
          }
        }
      }
  
      return true;
    }
    #endregion
  }
}
