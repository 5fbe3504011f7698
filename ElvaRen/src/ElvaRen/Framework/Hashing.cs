/*
 * Turns a string into an int id through Animator.StringToHash.
 */
using UnityEngine;
using UnityEngine.Serialization;

namespace ElvaRen.Framework
{
    public static class Hashing
    {
		public static int GetHash(string s){
			return Animator.StringToHash(s); 
		}
    }
}
