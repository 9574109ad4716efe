/*
 * Lets a component report the base class Type that it registers under.
 */
using System;

public interface IRegisteredComponent
{
    Type GetRegisteredComponentBaseClassType();
}
