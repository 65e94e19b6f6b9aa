// Stand-in for Unity's VertexHelper (UnityEngine.UI.dll): the vertices and triangles of a UI mesh that mesh effects edit.
using System;
using System.Collections.Generic;

namespace UnityEngine.UI
{
	public class VertexHelper : IDisposable
	{
		readonly List<UIVertex> m_Vertices = new List<UIVertex>();
		readonly List<int> m_Indices = new List<int>();

		public void Clear()
		{
			m_Vertices.Clear();
			m_Indices.Clear();
		}

		public void AddTriangle(int idx0, int idx1, int idx2)
		{
			m_Indices.Add(idx0);
			m_Indices.Add(idx1);
			m_Indices.Add(idx2);
		}

		// Three vertices a triangle.
		public void GetUIVertexStream(List<UIVertex> stream)
		{
			stream.Clear();
			foreach (int i in m_Indices) stream.Add(m_Vertices[i]);
		}

		public void AddUIVertexTriangleStream(List<UIVertex> verts)
		{
			for (int i = 0; i + 2 < verts.Count; i += 3)
			{
				int start = m_Vertices.Count;
				m_Vertices.Add(verts[i]);
				m_Vertices.Add(verts[i + 1]);
				m_Vertices.Add(verts[i + 2]);
				AddTriangle(start, start + 1, start + 2);
			}
		}

		public void Dispose() { Clear(); }
	}
}
