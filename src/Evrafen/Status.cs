using System;
using System.Collections.Generic;

namespace Evrafen
{
	/// <summary>
	/// Status messages waiting for a status list. Add is called from any thread, the receive
	/// thread included, so the queue is locked.
	/// </summary>
	public static class Status
	{
		private static Queue<string> Messages = new Queue<string>();

		public static void Add(string message)
		{
			lock (Messages)
			{
				Messages.Enqueue(message);
			}
		}

		/// <summary>
		/// Hands back the oldest waiting message. Returns false when none is left.
		/// </summary>
		public static bool GetStatus(out string message)
		{
			lock (Messages)
			{
				if (Messages.Count == 0)
				{
					message = "";
					return false;
				}
				message = Messages.Dequeue();
				return true;
			}
		}
	}
}
