	/*
	 * Turns mesh data into flat, unindexed triangle arrays and draws them with OpenGL.
	 * createFromFile parses a little-endian binary buffer through readInt, which advances a shared
	 * read offset. createFromArrays copies caller arrays instead. Both begin with reset, which
	 * also drops the texture, so Texture must be assigned after loading. renderMesh sets the GL
	 * state, draws all stored vertices, then switches the client arrays, texturing and blending
	 * back off.
	 */
	using evdelix;
	using Globals = evdelix.OpenGL;
	
	namespace Engine3D
	{
		/**
		 * CYLENIXMesh reads 3D meshes in .dis format. It holds the vertex positions and
		 * 2D texture coordinates of the triangles. A texture can be applied
		 * too in order to render with real world textures instead of smooth shading.
		 */
		public class CYLENIXMesh
		{

			private const bool USE_FLIPPED_Y_Z = true;
			private float[] mVertexBuf = null;
			private float[] mTextureBuf = null;
			private float[] mColorBuf = null;
			private bool mHasTextureCoords = false;
			private bool mHasColorCoords = false;
			/// <summary>
			/// Used by renderMesh only when texture coordinates also exist.
			/// </summary>
			internal CYLENIXTexture mTexture = null;
	

			public virtual CYLENIXTexture Texture
			{
				set
				{
					mTexture = value;
				}
				
			}

			/// <summary>
			/// Three floats per vertex and three vertices per triangle; null until a create call
			/// succeeds.
			/// </summary>
			public virtual float[] Vertices
			{
				get
				{
					return mVertexBuf;
				}
				
			}
		
			public virtual float[] TextureCoords
			{
				get
				{
					return mTextureBuf;
				}
				
			}
			
			public virtual int NumVertices
			{
				get
				{
					return mVertexCount;
				}
				
			}
			
			/// <summary>
			/// Buffer layout is a sequence of int32 values: vertex count, triangle count, xyz per
			/// vertex, three indices per triangle, UV count, UV pairs, texture-index count, then
			/// three texture indices per triangle.
			/// </summary>
			public virtual bool createFromFile(sbyte[] resourceBytes)
			{
				
				reset();
				
				smDis = resourceBytes;
				smOffset = 0;
				
				int numVertices = readInt();
				int numIndices = readInt();
				float[] vertices = new float[numVertices * 3];
				int[] indices = new int[numIndices * 3];
				for (int i = 0; i < numVertices; i++)
				{
					vertices[i * 3] = readInt();
					// Stores (x, y, z) as (x, z, -y), a rotation; for example, file values (1, 2,
					// 3) become (1, 3, -2).
					vertices[i * 3 + 2] =-readInt();
					vertices[i * 3 + 1] = readInt();
				}
				for (int i = 0; i < numIndices; i++)
				{
					indices[i * 3] = readInt();
					indices[i * 3 + 1] = readInt();
					indices[i * 3 + 2] = readInt();
				}
				
				int numCoords = readInt();
				float[] coords = new float[numCoords * 2];
				for (int i = 0; i < numCoords; i++)
				{
					coords[i * 2] = readInt();
					// Flips V within a 256 range, so 56 becomes 200.
					coords[i * 2 + 1] = 256 - readInt();
				}
				
				int numTextureIndices = readInt();
				int[] textureIndices = new int[numTextureIndices * 3];
				for (int i = 0; i < numTextureIndices; i++)
				{
					textureIndices[i * 3] = readInt();
					textureIndices[i * 3 + 1] = readInt();
					textureIndices[i * 3 + 2] = readInt();
				}
				
				// Each triangle gets its own nine floats; two triangles give 18 floats, or 6
				// vertices.
				mVertexBuf = new float[numIndices * 3 * 3];
				mTextureBuf = new float[numIndices * 3 * 2];
				
				for (int i = 0; i < numIndices; i++)
				{
					// Index order read as a, c, b and written as c, a, b keeps the file's cyclic
					// winding, which matters because renderMesh culls back faces.
					int v1 = indices[i * 3];
					int v2 = indices[i * 3 + 2];
					int v3 = indices[i * 3 + 1];
					int t1 = - 1;
					int t2 = - 1;
					int t3 = - 1;
					// With an empty texture-index table, the t values stay -1.
					if (textureIndices.Length > 0)
					{
						t1 = textureIndices[i * 3];
						t2 = textureIndices[i * 3 + 2];
						t3 = textureIndices[i * 3 + 1];
					}
					

					if (USE_FLIPPED_Y_Z)
					{
						mVertexBuf[i * 9 + 0] = (float) (vertices[v2 * 3]);
						mVertexBuf[i * 9 + 1] = (float) (vertices[v2 * 3 + 1]);
						mVertexBuf[i * 9 + 2] = (float) (vertices[v2 * 3 + 2]);
						
						mVertexBuf[i * 9 + 3] = (float) (vertices[v1 * 3]);
						mVertexBuf[i * 9 + 4] = (float) (vertices[v1 * 3 + 1]);
						mVertexBuf[i * 9 + 5] = (float) (vertices[v1 * 3 + 2]);
						
						mVertexBuf[i * 9 + 6] = (float) (vertices[v3 * 3]);
						mVertexBuf[i * 9 + 7] = (float) (vertices[v3 * 3 + 1]);
						mVertexBuf[i * 9 + 8] = (float) (vertices[v3 * 3 + 2]);
					}

					if (numCoords > 0)
					{
						// Scales to the 0..1 range; for example, 128 becomes 0.5.
						mTextureBuf[i * 6] = (float) (coords[t2 * 2] / 256.0f);
						mTextureBuf[i * 6 + 1] = (float) (coords[t2 * 2 + 1] / 256.0f);

						mTextureBuf[i * 6 + 2] = (float) (coords[t1 * 2] / 256.0f);
						mTextureBuf[i * 6 + 3] = (float) (coords[t1 * 2 + 1] / 256.0f);

						mTextureBuf[i * 6 + 4] = (float) (coords[t3 * 2] / 256.0f);
						mTextureBuf[i * 6 + 5] = (float) (coords[t3 * 2 + 1] / 256.0f);

						mHasTextureCoords = true;
					}
				}
				
				mVertexCount = numIndices * 3;
				mHasColorCoords = false;
				
				return true;
			}
			
			/// <summary>
			/// vertices must hold at least vertexCount*3 floats, and textures, when given, at least
			/// vertexCount*2.
			/// </summary>
			public virtual bool createFromArrays(float[] vertices, float[] textures, float[] colors, int vertexCount)
			{
				
				reset();
				
				mVertexBuf = new float[vertexCount * 3];
				mVertexCount = vertexCount;
				for (int i = 0; i < vertexCount * 3; i++)
				{
					mVertexBuf[i] = (float) (vertices[i]);
				}
				if (textures != null)
				{
					mTextureBuf = new float[vertexCount * 2];
					for (int i = 0; i < vertexCount * 2; i++)
					{
						mTextureBuf[i] = (float) (textures[i]);
					}
					mHasTextureCoords = true;
				}
				else
				{
					mHasTextureCoords = false;
				}
				mHasColorCoords = false;
				
				return true;
			}
			
			private static sbyte[] smDis;
			private int smOffset;
			
			private int readInt()
			{
				// Bytes are little-endian, and & 0xff stops sign extension of each sbyte; bytes
				// 0x10, 0x27, 0, 0 give 10000. Reading past the end of the array throws
				// IndexOutOfRangeException.
				int value = ((smDis[smOffset] & 0xff) | (smDis[smOffset + 1] & 0xff) << 8 | (smDis[smOffset + 2] & 0xff) << 16 | (smDis[smOffset + 3] & 0xff) << 24);
				smOffset += 4;
				return value;
			}
			
			public virtual void renderMesh(bool colorBlend, int effect)
			{
				OpenGL.glEnable(Globals.GL_DEPTH_TEST);
				if (colorBlend)
				{
					OpenGL.glEnable(Globals.GL_BLEND);
					// Standard alpha blending, weighted by source alpha.
					OpenGL.glBlendFunc(Globals.GL_SRC_ALPHA, Globals.GL_ONE_MINUS_SRC_ALPHA);
				}
				else
				{
					OpenGL.glDisable(Globals.GL_BLEND);
				}
				OpenGL.glEnable(Globals.GL_CULL_FACE);
				// Back faces are dropped, so vertex order decides what is visible.
				OpenGL.glCullFace(OpenGL.GL_BACK);
				

				// Vertex pointer is shared by all modes
				OpenGL.glEnableClientState(OpenGL.GL_VERTEX_ARRAY);
				OpenGL.glVertexPointer(3, 0, mVertexBuf);
				
				if (mHasTextureCoords && mTexture != null)
				{
					OpenGL.glEnable(OpenGL.GL_TEXTURE_2D);
					OpenGL.glTexEnvi(OpenGL.GL_TEXTURE_ENV, OpenGL.GL_TEXTURE_ENV_MODE, OpenGL.GL_MODULATE);
					OpenGL.glBindTexture(OpenGL.GL_TEXTURE_2D, mTexture.TextureId);
					
					// The texture matrix maps u to u*Width/512 + PosX/512; with PosX 128, Width 64
					// and u 0.5, that gives 0.3125. The mode is switched back to the modelview
					// matrix afterwards.
					OpenGL.glMatrixMode(OpenGL.GL_TEXTURE);
					OpenGL.glLoadIdentity();
					OpenGL.glTranslatef(mTexture.PosX / 512.0F, mTexture.PosY / 512.0F, 0.0F);
					OpenGL.glScalef(mTexture.Width / 512.0F, mTexture.Height / 512.0F, 1.0f);
					OpenGL.glMatrixMode(OpenGL.GL_MODELVIEW);
					
					OpenGL.glEnableClientState(OpenGL.GL_TEXTURE_COORD_ARRAY);
					OpenGL.glTexCoordPointer(2, 0, mTextureBuf);
				}
				else
				{
					OpenGL.glDisableClientState(OpenGL.GL_TEXTURE_COORD_ARRAY);
					OpenGL.glDisable(OpenGL.GL_TEXTURE_2D);
				}

				OpenGL.glDisableClientState(OpenGL.GL_COLOR_ARRAY);

				CYLENIXSceneNode.applyEffect(effect);
				// The vertex count comes from the buffer length, so 18 floats draw 6 vertices; a
				// create call must already have filled mVertexBuf.
				OpenGL.glDrawArrays(OpenGL.GL_TRIANGLES, 0, mVertexBuf.Length / 3);
				CYLENIXSceneNode.unapplyEffect(effect);

				// Depth test and face culling stay enabled after drawing.
				OpenGL.glDisableClientState(OpenGL.GL_VERTEX_ARRAY);
				OpenGL.glDisableClientState(OpenGL.GL_TEXTURE_COORD_ARRAY);
				OpenGL.glDisable(OpenGL.GL_TEXTURE_2D);
				OpenGL.glDisable(OpenGL.GL_BLEND);
			}
			
			public virtual void reset()
			{
				mVertexBuf = null;
				mTextureBuf = null;
				mColorBuf = null;
				mHasTextureCoords = false;
				mHasColorCoords = false;
				mTexture = null;
				
				smDis = null;
				smOffset = 0;
				
				mVertexCount = 0;
			}
			
			// VertexCount - the number of vertexes potentially sent to Draw.
			// It is written in createFromFile and createFromArrays.
			private int mVertexCount;
		}
	}
