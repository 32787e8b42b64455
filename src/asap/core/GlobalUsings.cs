// About forty fishing files use the framework (GContext, [Inject], ...) without naming
// asap.core; this one line makes the namespace visible to all of them.
global using asap.core;
