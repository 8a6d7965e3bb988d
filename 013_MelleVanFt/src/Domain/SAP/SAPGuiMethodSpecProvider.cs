using System;
using System.Collections;

using MelleVan.Ft.Sys;

namespace MelleVan.Ft.Domain.SAP
{
	/// <summary>
	/// The queue of recorded steps between the session events and the recorder: the domain's
	/// session handler sets each step, GetProxyEvents reads the oldest and clears it, in the order
	/// they were set. One queue serves the whole process.
	/// </summary>
	public class SAPGuiMethodSpecProvider
	{
		private static SAPGuiMethodSpecProvider provider = new SAPGuiMethodSpecProvider();

		private Queue methodSpecs = new Queue();

		private SAPGuiMethodSpecProvider()
		{
		}

		public static SAPGuiMethodSpecProvider GetMethodSpecProvider()
		{
			return provider;
		}

		/// <summary>
		/// Queues a recorded step after the ones not yet read.
		/// </summary>
		public void SetMethodSpec(MethodSpecification methodSpec)
		{
			lock (methodSpecs)
			{
				methodSpecs.Enqueue(methodSpec);
			}
		}

		/// <summary>
		/// The oldest step not yet cleared, or null when none is queued. Reading does not remove it.
		/// </summary>
		public MethodSpecification GetMethodSpec()
		{
			lock (methodSpecs)
			{
				return methodSpecs.Count == 0 ? null : (MethodSpecification)methodSpecs.Peek();
			}
		}

		/// <summary>
		/// Removes the oldest step, so GetMethodSpec gives the next one.
		/// </summary>
		public void ClearMethodSpec()
		{
			lock (methodSpecs)
			{
				if (methodSpecs.Count > 0)
					methodSpecs.Dequeue();
			}
		}
	}
}
