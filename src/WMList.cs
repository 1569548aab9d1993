/*
 * Extends List<T> with Pop, which removes and returns the last element; calling Pop on an empty
 * list throws ArgumentOutOfRangeException.
 */
using System.Collections.Generic;
using UnityEngine;

public class WMList<T> : List<T>
{
    /*******************************
    * constructors/inits
    *******************************/
    public WMList() : base()
    {
    }
    /*******************************
    * public methods
    *******************************/
    public T Pop()
    {
        T thing = this[Count - 1];
        RemoveAt(Count - 1);
        return thing;
    }
}
