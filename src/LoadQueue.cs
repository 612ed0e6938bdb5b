/*
 * Request records consumed by MakesBundleLoader. A LoadQueue names one file, either by model type
 * or by path, and the two subclasses name a list of files whose results are gathered one by one.
 * FinishCheck is called once per finished load and returns true when the count reaches the list
 * length. hash holds the value returned by the manager's Request, which is later used to fetch the
 * result.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class LoadQueue
{
	public string				fileName;
	public string				path;
	public SysDef.ModelType		modelType;
	public MakesBundleLoader.onFinish		onFinish;
	public int					hash;

	public LoadQueue() {}

	public LoadQueue(SysDef.ModelType inModelType, string inModel, MakesBundleLoader.onFinish inFinish)
	{
		modelType	= inModelType;
		fileName	= inModel;
		onFinish	= inFinish;
	}

	public LoadQueue(string inPath, string inMaterial, MakesBundleLoader.onFinish inFinish)
	{
		path		= inPath;
		fileName	= inMaterial;
		onFinish	= inFinish;
	}
}

public class SomeLoadQueue : LoadQueue
{
	public List<string>		fileNames;
	public List<string>		paths;
	public MakesBundleLoader.onFinishAll	onFinishAll;
	public bool				finishFlg;
	public List<UnityEngine.Object>			getObjs;
	public int				finishCount;
	/// <summary>
	/// Number of files expected, fixed at construction; later changes to fileNames do not alter it.
	/// </summary>
	int						lentgh;

	public SomeLoadQueue(List<string> inPaths, List<string> inMaterials, MakesBundleLoader.onFinishAll inFinishAll)
	{
		paths		= inPaths;
		fileNames	= inMaterials;
		onFinishAll = inFinishAll;
		lentgh		= fileNames.Count;
		getObjs		= new List<UnityEngine.Object>(lentgh);
	}

	public SomeLoadQueue(SysDef.ModelType modelType, List<string> inmodels, MakesBundleLoader.onFinishAll inFinishAll)
	{
		base.modelType = modelType;
		fileNames	= inmodels;
		onFinishAll = inFinishAll;
		lentgh		= fileNames.Count;
		getObjs		= new List<UnityEngine.Object>(lentgh);
	}

	public bool FinishCheck(UnityEngine.Object file)
	{
		// A null result is named "none" here; it is counted so finishCount still advances, but not kept.
		string fileame = "none";
		if (file != null) {
			fileame = file.name;
		}
		// A non-null object whose name is not in fileNames is neither stored nor counted, so
		// finishCount stays put and the caller requests the same index again.
		int indx = fileNames.IndexOf(fileame);
		if (file == null || 0 <= indx) {
			if (file != null) { getObjs.Add(file); }
			finishCount ++;
		}
		// With an empty list lentgh is 0, so the first call already reports finished.
		finishFlg = finishCount >= lentgh;
		return finishFlg;
	}
}

public class AssetLoadQueue : LoadQueue
{
	public List<string>		fileNames;
	public List<string>		paths;
	public Action<List<AssetBundle>>	onFinishAll;
	public bool				finishFlg;
	public List<AssetBundle> getObjs;
	public int				finishCount;
	int						lentgh;

	public AssetLoadQueue(List<string> inPaths, List<string> inFiles, Action<List<AssetBundle>> inFinishAll) {
		paths		= inPaths;
		fileNames	= inFiles;
		onFinishAll = inFinishAll;
		lentgh		= fileNames.Count;
		getObjs		= new List<AssetBundle>();
	}

	public bool FinishCheck(AssetBundle file)
	{
		// Unlike SomeLoadQueue, every result, including null, is stored and counted.
		getObjs.Add(file);
		finishCount ++;
		finishFlg = finishCount >= lentgh;
		return finishFlg;
	}
}
