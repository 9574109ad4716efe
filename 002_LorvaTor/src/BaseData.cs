/*
 * Typed copy for data classes, built on each subclass's Copy override.
 */
using System;
using UnityEngine;

public abstract class BaseData
{
    public T Copy<T>() where T : BaseData
    {
        return (T)Convert.ChangeType(Copy(), typeof(T));
    }

    protected abstract BaseData Copy();
}
