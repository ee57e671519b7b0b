using UnityEngine;

public class CpAnimateTiledTexture : MonoBehaviour
{
	public int colCount 			= 4;
	public int rowCount 			= 4;

	public int rowNumber 			= 0;
	public int colNumber 			= 0;
	public int totalCells 			= 4;
	public int fps 					= 10;
	private Vector2 offset;


	void Update()
	{
		SetSpriteAnimation(colCount, rowCount, rowNumber, colNumber, totalCells, fps);
	}

	/// <summary>
	/// Walks the cells of a sprite sheet over time by changing the material's texture offset and
	/// scale.
	/// </summary>
	void SetSpriteAnimation(int colCount, int rowCount, int rowNumber, int colNumber, int totalCells, int fps)
	{
		// calculate index
		int index 						= (int)(Time.time * fps);
		
		// repeat when exhausting all cells
		index 							= index % totalCells;

		// Size of every cell
		float sizeX 					= 1.0f / colCount;
		float sizeY 					= 1.0f / rowCount;

		Vector2 size 					= new Vector2(sizeX, sizeY);
		
		// split into horizontal and vertical index
		var uIndex 						= index % colCount;
		var vIndex 						= index / colCount;
		
		// build offset
		// v coordinate is the bottom of the image in opengl so we need to invert.
		float offset_x					= (uIndex + colNumber) * size.x;
		// UV v runs from the bottom, so the top row starts at 1 - sizeY; in a 4x4 sheet, row 0 has
		// offset y 0.75 and row 1 has 0.5.
		float offset_y					= (1.0f - size.y) - (vIndex + rowNumber) * size.y;

		Vector2 offset 					= new Vector2(offset_x, offset_y);
		
		// Using .material creates a per-renderer material instance, so each object animates on its
		// own.
		GetComponent<Renderer>().material.SetTextureOffset ("_MainTex", offset);
		GetComponent<Renderer>().material.SetTextureScale  ("_MainTex", size);
	}
}
