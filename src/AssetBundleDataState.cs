/*
 * Asset bundle load states, in order: waiting, loading, done.
 */
using UnityEngine;

public enum AssetBundleDataState
{
	WAIT_FOR_LOADING,
	LOADING,
	DONE,
}
