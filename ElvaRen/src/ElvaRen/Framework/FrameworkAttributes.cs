using System;
using UnityEngine;

namespace ElvaRen.Framework
{
    /// <summary>
    /// Holds one category name per use.
    /// </summary>
    public class CategoryAttribute : Attribute
    {
        public readonly string Category;
        public CategoryAttribute(string category)
        {
            Category = category;
        }
    }

    /// <summary>
    /// Attribute to be used on a member variable of a component that is to be hidden in the inspector
    /// </summary>
    public class HiddenAttribute : Attribute
    {
        public HiddenAttribute()
        {
        }
    }
}
