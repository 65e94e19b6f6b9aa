/*
 * Reveals text one character at a time by rewriting the UI mesh: earlier characters stay, the next
 * one gets alpha mAlpha, and later ones are dropped. When no hidden character remains, mIsEnd is
 * set and the mesh is left untouched.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class TextAlphaSending : BaseMeshEffect
{
	private const int OneSpriteVertex = 6;

	public Text Text;

	private bool mIsEnd;
	private float mAlpha;
	private float mAlphaSpeed;
	private int mTextCount;

	public bool IsEnd()
	{
		return mIsEnd;
	}

	public void SetAlphaSpeed(float iSpeed)
	{
		mAlphaSpeed = iSpeed;
	}

	public void Initialize()
	{
		mTextCount = 0;
		mAlphaSpeed = 0.3f;
		mIsEnd = false;
	}

	public override void ModifyMesh (VertexHelper iVertexHelper)
	{
		var com_list = new List<UIVertex>();
		var current_list = new List<UIVertex>();
		var text = Text;

		iVertexHelper.GetUIVertexStream (com_list);

		var display_count = mTextCount * OneSpriteVertex;
		if(display_count >= com_list.Count)
		{
			mIsEnd = true;
			return;
		}
			
		for(var i=0; i < display_count; ++i)
		{
			current_list.Add(com_list[i]);
		}

		var loop_count = display_count + OneSpriteVertex;
		for(var i=display_count; i < loop_count; ++i)
		{
			var vertex = com_list[i];
			vertex.color.a = (byte)(255.0f * mAlpha);
			current_list.Add(vertex);	
		}

		// With speed 0.3 the shown alpha runs 0, 0.3, 0.6, 0.9, and the fourth call reaches 1.2,
		// so each character takes four mesh rebuilds.
		mAlpha += mAlphaSpeed;
		if(mAlpha >= 1.0f)
		{
			mTextCount++;
			mAlpha = 0.0f;
		}

		iVertexHelper.Clear ();
		iVertexHelper.AddUIVertexTriangleStream(current_list);
	}
}
