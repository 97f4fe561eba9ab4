/*
 * Wraps an HttpRequest with its host and key, plus a one-slot semaphore so that callers take turns
 * using it.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using xNet;

namespace Social
{
	internal class RequestConteiner
	{
		public object lockRequest = new object();
		SemaphoreSlim lockWait = new SemaphoreSlim(1);
		public RequestConteiner(HttpRequest request, string host, string key = "base")
		{
			Request = request;
			Key = key;
			Host = host;
		}

		public HttpRequest Request { get; set; }

		public string Key { get; set; }

		public string Host { get; set; }

		/// <summary>
		/// Awaits the single slot; every call must be paired with exactly one EndLockWait.
		/// </summary>
		public async Task EnterLockWait()
		{
			await lockWait.WaitAsync();
		}

		public void EndLockWait()
		{
			lockWait.Release();
		}

	}
}
