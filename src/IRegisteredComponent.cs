/*
 * Implementers report a System.Type through one parameterless method.
 */
using System;

public interface IRegisteredComponent
{
    Type GetRegisteredComponentBaseClassType();
}
