using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Globalization;

namespace ElvaRen.Framework.CSPSolver
{
	/// <summary>
	/// A CSP variable that is currently not assigned a particular value from
	/// it's domain. It's value is determined by the solving process.
	/// </summary>
	public class Variable : IEnumerable, IEnumerable<int>
	{
		/// <summary>
		/// Name given to the variable to make debugging easier. This also
		/// allows easy identification in the solving process.
		/// </summary>
		public readonly string Name;
		/// <summary>
		/// 0-based from CreateVariables, 1-based from Solver.AddVariable.
		/// </summary>
		public readonly int Number;
		
		// Domain of values variable can take
		private readonly Domain _domain;
		/// <summary>
		/// One bit per domain index. A set bit means the index is disallowed. Sized once, from
		/// domain.Count.
		/// </summary>
		private BitArray _disallowedValues;
		/// <summary>
		/// -1 means no preset. Any value below 0 is treated the same way by DissallowAllButPreset.
		/// </summary>
		private readonly int _presetValue;

		internal Variable (string name, int number, Domain domain)
		{
			_domain = domain;
			this.Name = name;
			Number = number;
			_presetValue = -1;
			_disallowedValues = new BitArray (domain.Count);
		}

		internal Variable (string name, int number, Domain domain, int presetValue)
		{
			_domain = domain;
			this.Name = name;
			this.Number = number;
			this._presetValue = presetValue;
			_disallowedValues = new BitArray (domain.Count);

			// The preset restriction is stored only in these bits, and ResetDisallow clears them.
			DissallowAllButPreset();
		}

		/// IEnumerable Members
		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}

		/// <summary>
		/// Creates a collection of variables with given count using the given domain and naming function.
		/// </summary>
		/// <param name="count">Amount of variables to create.</param>
		/// <param name="domain">Domain that the variables will have.</param>
		/// <param name="namer">
		/// A function to name the variables based on their numerical id.
		/// By default, variables are named by their numeric id (starting at zero).
		/// You can specify custom naming. For example:
		/// <code>length => "Length " + length</code>
		/// </param>
		/// <returns>An IEnumerable of variables that have been created.</returns>
		public static IEnumerable<Variable> CreateVariables (int count, Domain domain, Func<int, string> namer = null, Func<int, int> presetValueFunc = null)
		{
			if (namer == null) 
			{
				namer = FormatNumber;
			}
			if (presetValueFunc != null)
			{
				// The preset function receives the 0-based index, which here is also Number.
				return Enumerable.Range (0, count).Select (i => new Variable (namer (i), i, domain, presetValueFunc(i)));
			}
			return Enumerable.Range (0, count).Select (i => new Variable (namer (i), i, domain));
		}

		/// <summary>
		/// Returns the current enumerator for the variable. It allows to iterate
		/// over the values the variable can assume, according to the current
		/// solution state.
		/// </summary> 
		public IEnumerator<int> CurrentEnumerator { get; private set; }

		/// <summary>
		/// Disallows value at given index from being assigned to this variable.
		/// </summary>
		public void Disallow (int i)
		{
			 // i is a domain index. BitArray.Set throws if it is outside 0..domain.Count-1.
			 _disallowedValues.Set(i, true);
		}

		/// <summary>
		/// Resets assigned dissallowed values, clearing all restrictions.
		/// </summary>
		public void ResetDisallow ()
		{
			_disallowedValues.SetAll(false);
		}

		/// <summary>
		/// _presetValue must be below domain.Count, or Set throws.
		/// </summary>
		public void DissallowAllButPreset() 
		{
			_disallowedValues.SetAll(this._presetValue > -1);
			if (this._presetValue > -1)
				_disallowedValues.Set(_presetValue, false);
		} 

		/// <summary>
		/// Returns an enumerator that allows to iterate over all available values of this variable.
		/// </summary>
		public IEnumerator<int> GetEnumerator ()
		{
			// The bits are read lazily as i advances, so values disallowed after enumeration
			// starts are still skipped if not yet reached. Yields indexes, not domain values.
			int i = 0;
			while (i < _domain.Count)
			{
				if (!_disallowedValues[i])
				{
					yield return i;
				}
				++i;
			}
		}

		/// <summary>
		/// Resets the current enumerator to the beginning of the possible values.
		/// </summary>
		public void ResetEnumerator ()
		{
			// Creates a new iterator but keeps the disallowed bits. Current is undefined until the
			// first MoveNext.
			CurrentEnumerator = GetEnumerator ();
		}

		/// <summary>
		/// Gets the value of the iterated value interpreted according to the domain's sementics.
		/// <remarks>The method should only be called after the variable has been solved.</remarks>
		/// </summary>
		public T GetDomainValue<T> (int index)
		{
			// When the domain's type does not match T, this returns default(T). For example,
			// asking for int from a Domain<string> gives 0.
			var d = _domain as Domain<T>;
			if (d == null) 
			{
				return default(T);
			}
			return d [index];

		}
		
		/// <summary>
		/// Remvoes the currently assigned enumerator for the variable and it's disallowed values.
		/// The variable will need to be reenumerated and find new disallows.
		/// </summary>
		public void RemoveEnumerator ()
		{
			// Clearing the disallows here keeps a preset restriction in place.
			DissallowAllButPreset ();
			CurrentEnumerator = null;
		}

		/// <summary>
		/// Runs all the constraints to check if this variable has any new restrictions after it has been assigned.
		/// </summary>
		/// <returns><code>true</code> if all constraints have been matched or there are none, otherwise <code>false</code>.</returns>
		public bool Narrow (Solver solver)
		{
			if (solver.Constraints.Any()) 
			{
				// & runs every constraint so each can prune, even after one returns false.
				return solver.Constraints.Aggregate (true, (current, c) => current & c.Narrow (solver, this));
			}
			return true;
		}

		/// <summary>
		/// Returns the current value of this variable or "Not assigned" if it does not have a value assigned yet.
		/// May not be true after calling <b>ResetEnumerator</b> on the variable.
		/// </summary>
		public override string ToString ()
		{
			return CurrentEnumerator == null ? "Not assigned" : CurrentEnumerator.Current.ToString();
		}

		private static string FormatNumber (int i)
		{
			// The invariant culture keeps default names the same on every locale.
			return i.ToString (CultureInfo.InvariantCulture);
		}

		[CLSCompliant(false)]
		protected internal Variable(UIntPtr dummy)
		{
		}
		[CLSCompliant(false)]
		public static unsafe long FormatNumberNative(long instance, long* args)
		{
			// args holds the number as an int at offset 0.
			return WinRTBridge.GCHandledObjects.ObjectToGCHandle(Variable.FormatNumber(*(int*)args));
		}
		[CLSCompliant(false)]
		public static unsafe long DisallowNative(long instance, long* args)
		{
			((Variable)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).Disallow(*(int*)args);
			return -1;
		}
		[CLSCompliant(false)]
		public static unsafe long DissallowAllButPresetNative(long instance, long* args)
		{
			((Variable)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).DissallowAllButPreset();
			return -1;
		}
		[CLSCompliant(false)]
		public static unsafe long NarrowNative(long instance, long* args)
		{
			return WinRTBridge.GCHandledObjects.ObjectToGCHandle(((Variable)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).Narrow((Solver)WinRTBridge.GCHandledObjects.GCHandleToObject(*args)));
		}
		[CLSCompliant(false)]
		public static unsafe long RemoveEnumeratorNative(long instance, long* args)
		{
			((Variable)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).RemoveEnumerator();
			return -1;
		}
		[CLSCompliant(false)]
		public static unsafe long ResetDisallowNative(long instance, long* args)
		{
			((Variable)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).ResetDisallow();
			return -1;
		}
		[CLSCompliant(false)]
		public static unsafe long ResetEnumeratorNative(long instance, long* args)
		{
			((Variable)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).ResetEnumerator();
			return -1;
		}
		[CLSCompliant(false)]
		public static unsafe long ToStringNative(long instance, long* args)
		{
			return WinRTBridge.GCHandledObjects.ObjectToGCHandle(((Variable)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).ToString());
		}

	}
}
