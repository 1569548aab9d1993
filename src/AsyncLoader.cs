/*
 * Loads a scene in the background and reports its progress through RalnoTec. StartLoading resets
 * progress to 0 and starts the load with activation held back; Update polls the load each frame.
 */
using UnityEngine;
using System.Collections;

public class AsyncLoader : MonoBehaviour
{
	AsyncOperation asyncOp;

	public void Start()
	{

	}

	public void StartLoading(string pSceneName)
	{
		RalnoTec.instance.setFloat(CLOUD.FLOAT_LOAD_PROGRESS, 0.0f);
		StartCoroutine(loadScene(pSceneName));
	}

	private IEnumerator loadScene(string pSceneName)
	{
		asyncOp = Application.LoadLevelAsync(pSceneName);
		asyncOp.allowSceneActivation = false;
		yield return asyncOp;
	}

	public void Update()
	{
		if (asyncOp != null)
		{
			// Unity holds progress at 0.9 until activation is allowed, so 0.9 means the scene is
			// loaded. Activation also clears asyncOp, which stops the polling.
			if (asyncOp.progress < 0.9f)
			{
				RalnoTec.instance.setFloat(CLOUD.FLOAT_LOAD_PROGRESS, asyncOp.progress);
			}
			else
			{
				RalnoTec.instance.setFloat(CLOUD.FLOAT_LOAD_PROGRESS, 1f);
				ActivateScene();
			}
		}
	}

	public void ActivateScene()
	{
		asyncOp.allowSceneActivation = true;
		asyncOp = null;
	}
}
