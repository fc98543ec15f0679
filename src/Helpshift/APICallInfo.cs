using System.Threading;

namespace Helpshift {
	/// <summary>
	/// Describes either an API call to forward or a point to wait on.
	/// </summary>
	public class APICallInfo {
		//for call API methods
		public string instanceIdentifier;
		public string methodIdentifier;
		public string apiName;
		public object[] args; // if `args` type is object[], it is not allowed to pass null value, will throw exception
		//for YIELD
		public ManualResetEvent resetEvent;

		/**
		 * Returns APICallInfo for calling API method
		 */
		public APICallInfo (string instanceIdentifier, string methodIdentifier, string apiName,  object[] args) {
			this.instanceIdentifier = instanceIdentifier;
			this.methodIdentifier = methodIdentifier;
			this.apiName = apiName;
			this.args = args;
		}

		/**
		 * Returns APICallInfo for Yield
		 */
		public APICallInfo(ManualResetEvent resetEvent) {
			// The yield form leaves instanceIdentifier, methodIdentifier, apiName and args null.
			// The call form leaves resetEvent null.
			this.resetEvent = resetEvent;
		}
	}

}
