/*
 * Parameterless exception for MIDlet state-change failures; it carries no message.
 */
using System;

namespace evdelix.javax.microedition.midlet
{
	public class MIDletStateChangeException : Exception
	{
		public MIDletStateChangeException()
			: base()
		{
		}
	}
}
