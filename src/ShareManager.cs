/*
 * Registers the singleton in Start, so Instance is null until then, and builds the path to
 * share.jpg in streaming assets.
 */
using UnityEngine;
public class ShareManager : MonoBehaviour
{
	private static ShareManager _instance;

	private string url = "https://itunes.apple.com/app/idYOUR_APP_ID";

	private string imagePath;

	private string imageDataString;

	public static ShareManager Instance => _instance;

	private void Start()
	{
		_instance = this;
		imagePath = Application.streamingAssetsPath + "/share.jpg";
	}
}
