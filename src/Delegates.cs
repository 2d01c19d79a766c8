/*
 * Callback signatures for reporting an exception, a true/false state and a text message.
 */
using System;


namespace AsyncDirectXTreeView
{
	#region Public delegates (objects)

	public delegate void ExceptionHandler(Exception exception);
	public delegate void BooleanHandler(bool value);
	public delegate void TextHandler(string value);

	#endregion
}
