/*
 * Downloads asset bundles in a coroutine started from Start. It polls each frame until
 * AppInitialize reports success, fetches a JSON bundle list from the bundle URL and keeps only
 * entries for the configured country code. It then downloads those bundles one after another.
 * Progress shows through LoadCount, TotalCount and the per-bundle callback. The first failed
 * request stops everything and reports through _onException instead of the completion callback.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using SimpleJSON;
using UnityEngine;

/// <summary>
/// 에셋번들 받기 : BundleURL 에서 번들 목록을 받고, 이 나라의 번들을 차례로 받는다
/// </summary>
public class AssetBundleManager : MonoBehaviour
{
	private const string BUNDLE_LIST = "bundle_list.json";

	public Action OnAssetBundleLoadComplete;
	public Action<string> OnAssetBundleLoaded;
	public Action<int> _onException;

	public int LoadCount { get; private set; }
	public int TotalCount { get; private set; }

	private Dictionary<string, AssetBundle> _bundles = new Dictionary<string, AssetBundle>();

	void Start()
	{
		StartCoroutine(Load_AssetBundles());
	}

	IEnumerator Load_AssetBundles()
	{
		// 번들 주소는 getAppStartInfo 로 받는다
		while (AppInitialize.isLoadSuccess == false)
		{
			yield return null;
		}
		string bundleUrl = SingletoneMonobehaviour<AppInitialize>.Instance.bundleUrl;

		// The list name is appended directly, so bundleUrl has to end with its path separator.
		STS.WWW www = new STS.WWW(bundleUrl + BUNDLE_LIST);
		yield return www;
		if (!string.IsNullOrEmpty(www.error))
		{
			OnError(www);
			yield break;
		}

		getVersionPage versionList = Singletone<Parser>.Instance.JsonParser(typeof(getVersionPage), JSON.Parse(www.text)) as getVersionPage;
		www.Dispose();

		string countryCode = BumperSettings.GetInstance().CountryCode;
		List<AssetBundleVersionDTO> bundles = versionList.tbl_bundle_version.FindAll(v => v.country_code == countryCode);

		// TotalCount counts only this country's entries; with none, the loop is skipped and
		// completion fires right away.
		LoadCount = 0;
		TotalCount = bundles.Count;

		for (int i = 0; i < bundles.Count; i++)
		{
			www = new STS.WWW(bundleUrl + bundles[i].name);
			yield return www;
			if (!string.IsNullOrEmpty(www.error))
			{
				OnError(www);
				yield break;
			}

			// Keyed by bundle name, so a repeated name keeps only the last bundle downloaded.
			_bundles[bundles[i].name] = www.assetBundle;
			www.Dispose();

			// Incremented before the callback, so a handler reading LoadCount already sees this
			// bundle counted.
			LoadCount++;
			if (OnAssetBundleLoaded != null)
			{
				OnAssetBundleLoaded(bundles[i].name);
			}
		}

		if (OnAssetBundleLoadComplete != null)
		{
			OnAssetBundleLoadComplete();
		}
	}

	/// <summary>
	/// Disposes the failed request itself, so callers only stop after calling it; bundles already
	/// loaded stay in _bundles.
	/// </summary>
	void OnError(STS.WWW www)
	{
		JJDebug.LogError(string.Format("AssetBundle {0} : {1}", www.url, www.error));
		www.Dispose();
		if (_onException != null)
		{
			_onException((int)Dlg_Awake_Popup.AWAKE_EXCEPTION_KIND.NET_ERROR);
		}
	}
}
