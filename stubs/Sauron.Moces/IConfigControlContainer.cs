// Stand-in for the host framework's interface through which a page makes RPC calls to its
// server; only the members the page calls are here.
using System.Collections;

namespace Sauron.Moces
{
	public interface IConfigControlContainer
	{
		void RPCGetMethods(ref ArrayList methods, ref ArrayList descriptions);
		void RPCCall(string name, ArrayList inParams, ref ArrayList outParams);
	}
}
