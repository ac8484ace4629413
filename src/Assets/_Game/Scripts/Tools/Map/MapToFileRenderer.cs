/*
 * Renders a rectangle of the scene, seen straight down by an orthographic camera, into a grid of
 * PNG tiles. StartRendering launches RenderMap, which moves the camera over each tile, renders it
 * and polls the shared chunkReady flag. OnPostRender, while isRendering is set, copies
 * renderTexture into mapTexture, calls SaveToFile (which names the file from the current yChunk
 * and xChunk), then sets chunkReady. renderTexture must be assigned and Start must have run before
 * StartRendering.
 */
using UnityEngine;
using System.Collections;
using System.IO;

public class MapToFileRenderer : MonoBehaviour
{
	public string fileName = "RenderedMap";
	public int chunkWidth = 512;
	public int chunkHeight = 512;
	public int renderHeight = 800;
	public float xMin;
	public float xMax = 1000;
	public float zMin;
	public float zMax = 1000;
	public LayerMask renderLayers = 1;
	public bool displayRenderStatus = true;

	private Camera mapCamera;
	public RenderTexture renderTexture;
	private Texture2D mapTexture;
	private bool isRendering = false;
	private int chunksToRender;
	private int currentChunk;
	private bool chunkReady;
	private int xChunk;
	private int yChunk;

	void Start()
	{
		if (mapCamera == null)
		{
			mapCamera = gameObject.GetComponent<Camera>();
			if (mapCamera == null)
				mapCamera = gameObject.AddComponent<Camera>();
		}

		// Disabled so the camera draws only through the explicit Render calls in RenderMap.
		mapCamera.enabled = false;
	}

	void CleanUp()
	{
		mapCamera.targetTexture = null;
		mapTexture = null;
	}

	/// Starts Rendering of the chosen area
	public void StartRendering()
	{
		// Prevents a second coroutine from sharing the chunk counters and flags with one already
		// running.
		if (isRendering == false)
		{
			isRendering = true;
			StartCoroutine(RenderMap());
		}
		else
		{
			if (Debug.isDebugBuild)	Debug.LogWarning("MapToFileRenderer is already working. Please wait.");
		}
	}

	IEnumerator RenderMap()
	{
		float dx = xMax - xMin;
		float dz = zMax - zMin;
		// Example: xMin 0, xMax 1000, chunkWidth 512 gives 1000/512 = 1.95, rounded up to 2
		// columns.
		int xChunks = (int)Mathf.Ceil(dx / chunkWidth);
		int zChunks = (int)Mathf.Ceil(dz / chunkHeight);
		// Reduces to xMin plus half a chunk (integer 256 for 512), the centre of the first column.
		int xStart = (int)(chunkWidth * (xMin / chunkWidth) + chunkWidth / 2);
		// Starts at the top row's centre: zMin 0, 2 rows of 512 gives 1024 - 256 = 768. Later rows
		// step down in z.
		int zStart = (int)(chunkHeight * (zMin / chunkHeight) + (float)zChunks * chunkHeight - chunkHeight / 2);

		chunksToRender = xChunks * zChunks;
		currentChunk = 0;

		// Tile pixel size comes from renderTexture, not from the chunk size in world units.
		mapTexture = new Texture2D(renderTexture.width, renderTexture.height, TextureFormat.RGB24, false, false);

		mapCamera.isOrthoGraphic = true;
		mapCamera.depth = 0.0f;
		mapCamera.cullingMask = renderLayers;
		mapCamera.aspect = (float)chunkWidth / chunkHeight;
		// Half the view height. For 512 this is 256, so one tile spans 512 units.
		mapCamera.orthographicSize = Mathf.Min(chunkWidth, chunkHeight) / 2;
		mapCamera.targetTexture = renderTexture;
		// A pitch of 90 degrees points the camera straight down.
		gameObject.transform.localEulerAngles = new Vector3(90.0f, 0.0f, 0.0f);

//start rendering the chunks
		for (yChunk = 0; yChunk < zChunks; yChunk++)
		{
			for (xChunk = 0; xChunk < xChunks; xChunk++)
			{
				chunkReady = false;

				//calculate new chunk position
				float x = xStart + xChunk * chunkWidth;
				float z = zStart - yChunk * chunkHeight;
				gameObject.transform.position = new Vector3(x, renderHeight, z);
				//render a chunk
				mapCamera.Render();

				// Polls each frame until OnPostRender has saved this tile.
				while (!chunkReady)
				{
					//wait for the end of frame to read the camera data
					yield return new WaitForSeconds(0);
				}
				//increment render status
				currentChunk++;

				if (displayRenderStatus == true)
				{
					Debug.Log("Map To File Rendering is " + (100 * ((float)currentChunk / chunksToRender)) + "% done.");
				}
			}
		}

		CleanUp();
		
		//allow for another rendering process
		isRendering = false;
	}

	IEnumerator OnPostRender()
	{
		//read the image from a currently active texture
		if (isRendering)
		{
			RenderTexture.active = renderTexture;
			mapTexture.ReadPixels(new Rect(0.0f, 0.0f, renderTexture.width, renderTexture.height), 0, 0);
			mapTexture.Apply();
			SaveToFile();
			RenderTexture.active = null;
			yield return new WaitForEndOfFrame();
			chunkReady = true;
		}
	}

	void SaveToFile()
	{
		byte[] pngData = mapTexture.EncodeToPNG();

		bool folderExists = Directory.Exists("MapImages");
		if (!folderExists)
		{
			Directory.CreateDirectory("MapImages");
		}
		// FileMode.Create overwrites any tile with the same name. The folder path is relative to
		// the working directory.
		FileStream file = File.Open("MapImages/" + fileName + "_" + yChunk + "_" + xChunk + ".png", FileMode.Create);
		BinaryWriter binary = new BinaryWriter(file);

		binary.Write(pngData);
		file.Close();
	}
}
