/*
 * Exception type deriving from TimeoutException, carrying no message or data of its own.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Security;

namespace ControlServer.Utils;

internal class configurationUnavailable : TimeoutException
	{
		public configurationUnavailable()
		{
		}
	}
