using UnityEngine;
using Xunit;

// The engine stand-in holds global state, so tests run one at a time, each on a fresh stand-in.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class HostReset
{
	protected HostReset()
	{
		Host.Reset();
		Debug.output = null;
		GooglePlayConnection.state = GPConnectionState.STATE_UNCONFIGURED;
		GooglePlayConnection.unreachable = false;
	}
}
