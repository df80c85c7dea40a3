/*
 * A handler with no arguments and no result, registered for an event tag through CommonMethod.SetEvent and
 * called by BaseBgMethod.ExecutionEvent when that tag fires.
 */
public delegate void MethodEvent();
