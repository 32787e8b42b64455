/*
 * Empty subclass: data types inherit ManagedSingleton behaviour unchanged under this name.
 */
using HotUpdate;

public class DataSingleton<T> : ManagedSingleton<T> where T : class, new()
{
}
