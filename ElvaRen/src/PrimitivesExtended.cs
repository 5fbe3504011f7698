using UnityEngine;

enum PrimitiveTypeExtended {
    Octohedron	
}


/// <summary>
/// Both Create overloads are private, so they can be reached only from inside this class.
/// </summary>
class Primitives {
    
    // create a "primitive" similar to the way Unity does it, but now with our own extended primitives
    private static GameObject Create(PrimitiveType type)
	{
		return GameObject.CreatePrimitive(type);
	}
	
	// create an extended primitive type
    private static GameObject Create(PrimitiveTypeExtended type)
	{  
		switch (type) {
			case PrimitiveTypeExtended.Octohedron:
             
 				break;
            

			default:
				break;
				
		}
		
		return null;
	}

}
