/*
 * Represents one rectangular piece on the board and draws it with OpenGL. Each constructor records
 * the real extents, creates a GLU tessellator wired to this instance's begin, vertex and end
 * handlers, and stores the rectangle's corners through SetData. Draw scales the stored corners by
 * the zoom factor, fills the polygon through the tessellator with a texture or a plain colour, and
 * outlines it with a line loop. It then recomputes the screen bounding box that VerificaPuntamento
 * tests mouse positions against, so that hit test only works after a first Draw.
 * VerificaPuntamento2 instead tests against the unscaled real extents.
 */
using System;
using System.Collections;
using System.Runtime.InteropServices;
using System.Drawing;
using Tao.OpenGl;

namespace BeamBoard
{
	internal class Piece
	{
		double _l;						//lunghezza
		double _w;						//larghezza
		public System.Drawing.Point[] _pinze;
		/// <summary>
		/// The callback delegates are kept in fields because the native tessellator holds only
		/// function pointers to them; without a managed reference the garbage collector could
		/// collect them while GLU still calls back.
		/// </summary>
		private Glu.TessBeginCallback m_tessBegin;
		private Glu.TessVertexCallback m_tessVertex; 
		private Glu.TessEndCallback m_tessEnd;
		private Color _col;				//colore del pezzo
		private Color _edgeCol;			//colore del bordo
		private Color _hlCol;			//colore dell'hghlight
		/// <summary>
		/// Created once per piece in the constructor and reused on every Draw.
		/// </summary>
		private Glu.GLUtesselator _tess;
		[DllImport("glu32.dll", EntryPoint = "gluTessCallback")]
		private static extern void GluTessBeginCallBack(Glu.GLUtesselator tesselationObject, int which, BeginCallback callback);

		[DllImport("glu32.dll", EntryPoint = "gluTessCallback")]
		private static extern void GluTessEdgleFlagCallBack(Glu.GLUtesselator tesselationObject, int which, EdgeFlagCallback callback);

		[DllImport("glu32.dll", EntryPoint = "gluTessCallback")]
		private static extern void GluTessVertexCallBack(Glu.GLUtesselator tesselationObject, int which, VertexCallback callback);

		[DllImport("glu32.dll", EntryPoint = "gluTessCallback")]
		private static extern void GluTessEndCallBack(Glu.GLUtesselator tesselationObject, int which, EndCallback callback);

		[DllImport("glu32.dll", EntryPoint = "gluTessCallback")]
		private static extern void GluTessCombineCallBack(Glu.GLUtesselator tess, int which, CombineCallback callback);

		[DllImport("glu32.dll", EntryPoint = "gluTessCallback")]
		private static extern void GluTessErrorCallBack(Glu.GLUtesselator tesselationObject, int which, ErrorCallback callback);

		private bool _highLight = false;
		internal Color Color
		{
			get{return _col;}
			set{_col = value;}
		}
		internal Color EdgeColor
		{
			get{return _edgeCol;}
			set{_edgeCol = value;}
		}
		internal Color HighlightColor
		{
			get{return _hlCol;}
			set{_hlCol = value;}
		}
		internal bool HighLight
		{
			get{return _highLight;}
			set{_highLight = value;}
		}
		/// <summary>
		/// When either AG_bPinze or AG_bSolchi is set, a non-highlighted piece is filled with its
		/// plain colour instead of the texture.
		/// </summary>
		public bool AG_bPinze = false;
		public bool AG_bSolchi = false;
		/// <summary>
		/// Each entry pins one per-vertex array passed to GLU during a single Draw. The entries are
		/// freed by ClearHandles right after the polygon ends.
		/// </summary>
		private ArrayList m_handles = new ArrayList();		// handle used in pinning the mesh vertex array in memory
		internal Piece()
		{
		}
		/// <summary>
		/// Length and width come from the extent differences, e.g. XMin 100 and XMax 400 give _l
		/// 300. An empty sID leaves the default empty identifier.
		/// </summary>
		internal Piece(double XMin, double XMax, double YMin, double YMax, string sID, int nRep, int nRep5, CuttingType _cuttingType5, bool CanCut, 
			bool bPinze, bool bSolchi, Color Col, Color ECol, Color HLColor)
		{
            // The extent arrays already exist here because field initializers run before the
            // constructor body.
            _realXMinMax[0] = XMin;
            _realXMinMax[1] = XMax;
            _realYMinMax[0] = YMin;
            _realYMinMax[1] = YMax;
            _l = XMax - XMin;
            _w = YMax - YMin;

			_col = Col;
			_edgeCol = ECol;
			_hlCol = HLColor;
			this._cuttingType = _cuttingType5;
			this._cuttable = CanCut;
			if (sID != "")
			{
				this._sID = sID;
			}
			this._nRep = nRep;
			this._nRep5 = nRep5;
			this.AG_bPinze = bPinze;
			this.AG_bSolchi = bSolchi;
			m_tessBegin = new Glu.TessBeginCallback(this.TessBegin);
			m_tessVertex = new Glu.TessVertexCallback(this.TessVertex);
			m_tessEnd = new Glu.TessEndCallback(this.TessEnd);
			this._tess = Glu.gluNewTess();
			Glu.gluTessCallback(this._tess, Glu.GLU_TESS_BEGIN, m_tessBegin);
			Glu.gluTessCallback(this._tess, Glu.GLU_TESS_VERTEX, m_tessVertex);
			Glu.gluTessCallback(this._tess, Glu.GLU_TESS_END, m_tessEnd);
			//build the vertices data structure, we are building a rect below:
			this.SetData(XMin, XMax, YMin, YMax);
		}

		/// <summary>
		/// Places the piece at the origin, with extents 0 to L and 0 to W and no cutting type,
		/// using the same tessellator setup as the other constructor.
		/// </summary>
		internal Piece(double L, double W, bool CanCut, bool bPinze, bool bSolchi, Color Col, Color ECol, Color HLColor, Point[] pinze)
		{
            _realXMinMax[0] = 0;
            _realXMinMax[1] = L;
            _realYMinMax[0] = 0;
            _realYMinMax[1] = W;
            _l = L;
            _w = W;

			_col = Col;
			_edgeCol = ECol;
			_hlCol = HLColor;
			this._cuttingType = CuttingType.NoTagli;
			this._cuttable = CanCut;
			this.AG_bPinze = bPinze;
			this.AG_bSolchi = bSolchi;
			m_tessBegin = new Glu.TessBeginCallback(this.TessBegin);
			m_tessVertex = new Glu.TessVertexCallback(this.TessVertex);
			m_tessEnd = new Glu.TessEndCallback(this.TessEnd);
			this._tess = Glu.gluNewTess();
			Glu.gluTessCallback(this._tess, Glu.GLU_TESS_BEGIN, m_tessBegin);
			Glu.gluTessCallback(this._tess, Glu.GLU_TESS_VERTEX, m_tessVertex);
			Glu.gluTessCallback(this._tess, Glu.GLU_TESS_END, m_tessEnd);
			//build the vertices data structure, we are building a rect below:
			this.SetData(0, this._l, 0, this._w);
		}
		/// <summary>
		/// GLU calls this during tessellation with the primitive type it chose; any exception is
		/// caught and dropped.
		/// </summary>
		private void TessBegin(int type)
		{
			try
			{
				Gl.glBegin(type);
			}
			catch {}
		}
		private void TessEnd()
		{
			try
			{
				Gl.glEnd();
			}
			catch {}
		}
		private static void Begin(int which)
		{
			Gl.glBegin(which);
		}

		/// <summary>
		/// Receives the pointer handed to gluTessVertex, which is a GCHandle cast to IntPtr, and
		/// converts it back to reach the five-value array: position in elements 0 to 2 and texture
		/// coordinates in 3 and 4.
		/// </summary>
		private void TessVertex(IntPtr vertexData)
		{
			GCHandle h = (GCHandle)vertexData;

			double[] p = (double[])h.Target;
			Gl.glTexCoord2d(p[3], p[4]);
			Gl.glVertex3d(p[0], p[1], p[2]);
		}

		private static void End()
		{
			Gl.glEnd();
		}

		private static void Error(int errorCode)
		{				
		}

		//coordinates and dataOut are arrays of 3 doubles each
		public static void Combine(double[] coordinates, double[] vertexData, float[] weight, double[] dataOut)
		{
			dataOut = new double[3] {coordinates[0], coordinates[1], coordinates[2]};
		}
	
		//Verifica se il pezzo è puntato dal mouse
		internal bool VerificaPuntamento(int MouseX, int MouseY)
		{
			if (_verticeXMinMax == null) return false;
			return 
				(MouseX >= _verticeXMinMax[0] && MouseX <= _verticeXMinMax[1]
				&& MouseY >= _verticeYMinMax[0] && MouseY <= _verticeYMinMax[1]);
		}
		//Verifica se il pezzo è puntato dal mouse
		internal bool VerificaPuntamento2(int MouseX, int MouseY)
		{
			if (XMin < XMax && YMin < YMax)
			{
				return 
					(MouseX >= XMin && MouseX <= XMax && MouseY >= YMin && MouseY <= YMax);
			}
			else if (XMin > XMax && YMin < YMax)
			{
				return 
					(MouseX >= XMax && MouseX <= XMin && MouseY >= YMin && MouseY <= YMax);
			}
			else if (XMin < XMax && YMin > YMax)
			{
				return 
					(MouseX >= XMin && MouseX <= XMax && MouseY >= YMax && MouseY <= YMin);
			}
			else
			{
				return 
					(MouseX >= XMax && MouseX <= XMin && MouseY >= YMax && MouseY <= YMin);
			}
		}
		//Disegna il pezzo
		internal void Draw(double FattoreDiScala)
		{
			// Cuttable pieces use texture slot 1; all other pieces use slot 0.
			int curTexture;
			//verifica la texture
			if (_cuttable)
				curTexture = MainPreview.texture[1]; 
			else
				curTexture = MainPreview.texture[0]; 
			
			//ridefinisce le coordinate in base allo zoom
			AssegnaCoordinateVertici(FattoreDiScala);

			//reset the draw color
			Gl.glColor3ub(Color.Transparent.R, Color.Transparent.G,Color.Transparent.B);

			// Texturing is switched on here, so the glIsEnabled checks below see it as enabled.
			Gl.glEnable(Gl.GL_TEXTURE_2D);
			if (_highLight) 
			{
				Gl.glColor3ub(_hlCol.R, _hlCol.G, _hlCol.B);
				if (curTexture != 0 || (Gl.glIsEnabled(Gl.GL_TEXTURE_2D) == Gl.GL_TRUE))
				{
					Gl.glBindTexture (Gl.GL_TEXTURE_2D, curTexture); 
				}
			}
			else
			{
				// A non-highlighted piece gets its plain colour when the texture id is 0 or either
				// AG_bPinze or AG_bSolchi is set; otherwise the texture is bound.
				if (curTexture == 0 || (Gl.glIsEnabled(Gl.GL_TEXTURE_2D) == Gl.GL_FALSE) || AG_bPinze || AG_bSolchi)
				{
					Gl.glColor3ub(_col.R, _col.G, _col.B);
				}
				else
				{
					Gl.glBindTexture (Gl.GL_TEXTURE_2D, curTexture); 
				}
			}

			// Null polygon data suffices because each vertex callback gets what it needs from its
			// own handle.
			Glu.gluTessBeginPolygon(this._tess, IntPtr.Zero);

			Glu.gluTessBeginContour(this._tess);
			double TexX, TexY;
			// Steps two doubles at a time through the x,y pairs, giving four corners for a
			// rectangle.
			for (int j = 0; j < this._vertici.Length;j += 2)
			{
				// Texture coordinates are the scaled position divided by 1024, so x 512 maps to
				// 0.5.
				TexX = this._vertici[j] / 1024.0;
				TexY = this._vertici[j+1] / 1024.0;
				double[] coordinates = 
					new double[5]{this._vertici[j], this._vertici[j + 1], 
										0, TexX, TexY};
				// Pinned so that the array GLU refers to for this vertex stays at a fixed address
				// until tessellation finishes.
				GCHandle h = GCHandle.Alloc(coordinates, GCHandleType.Pinned);

				Glu.gluTessVertex(this._tess, coordinates, (IntPtr) h);
				m_handles.Add(h);
			}

			// GLU emits the begin, vertex and end callbacks during gluTessEndPolygon, so the
			// handles must stay allocated until it returns.
			try 
			{
				Glu.gluTessEndContour(this._tess);
				Glu.gluTessEndPolygon(this._tess);
			}
			catch {}
			// Frees every handle allocated in the loop, so pinned arrays do not pile up across
			// draws.
			ClearHandles();

			//disegna i bordi
			Gl.glDisable(Gl.GL_TEXTURE_2D);
			Gl.glColor3ub(_edgeCol.R, _edgeCol.G,_edgeCol.B);

			Gl.glEnableClientState(Gl.GL_VERTEX_ARRAY);
			// Two doubles per vertex with no stride matches the x,y layout of _vertici.
			Gl.glVertexPointer(2, Gl.GL_DOUBLE, 0, _vertici);
			// Indices 0 to 3 drawn as a line loop give the four edges, closing from the last
			// corner back to the first. The count is the upper bound plus one, i.e. 4.
			Gl.glDrawElements(Gl.GL_LINE_LOOP, _indici.GetUpperBound(0) + 1, Gl.GL_UNSIGNED_INT, _indici);
			Gl.glDisableClientState(Gl.GL_VERTEX_ARRAY);

			// Recomputed from the scaled vertices, so the hit box follows the current zoom.
			GetBoundingBox();
		}
		/// <summary>
		/// Draws text through display lists starting at MainPreview._fontBase. A size of 0 falls
		/// back to MainPreview._fontSize, and null or empty text draws nothing.
		/// </summary>
		internal void Print(string text, float size)
		{
			if (text == null || text.Length == 0)
				return;
			float fontSize = size == 0 ? MainPreview._fontSize : size;
			float width = 0f;
			float height = 0f;
			char[] textConversionArray = text.ToCharArray();
			for(int i=0;i<text.Length;i++)
			{
			}

			Gl.glPushMatrix();									// Store The Modelview Matrix

				// Position The Text On The Screen
				Gl.glScalef(fontSize, fontSize, fontSize);
				Gl.glTranslatef(-width / 2, -height, 0);		// Position The Text
			
				Gl.glPushAttrib(Gl.GL_LIST_BIT);				// Pushes The Display List Bits ( NEW )
			
				Gl.glListBase(MainPreview._fontBase);
				
				// Each char is cast to a byte, keeping its low eight bits, and glCallLists runs
				// list _fontBase plus that value.
				byte[] byteTextToP = new byte[text.Length];

				for (int i=0; i<text.Length; i++) 
					byteTextToP[i] = (byte)text[i];
                
				Gl.glCallLists(text.Length, Gl.GL_UNSIGNED_BYTE, byteTextToP);
	
				Gl.glPopAttrib();								// Pops The Display List Bits ( NEW )

			Gl.glPopMatrix();									// Restore The Modelview Matrix
		}
		//assegna le coordinate da disegnare del pezzo
		internal void SetData(double XMin, double XMax, double YMin, double YMax)
		{
			// Stores the corners in order around the rectangle, starting at (XMin, YMin), plus an
			// unscaled copy in _verticiOrig. The real extents behind XMin to YMax and
			// VerificaPuntamento2 are left unchanged.
			_indici = new int[4]{0, 1, 2, 3};						//index array
			_vertici = new double[2 * 4] {XMin, YMin, XMax, YMin, XMax, YMax, XMin, YMax};			//vertex array
			this._verticiOrig = new double[this._vertici.Length];
			for (int i = 0;i < this._vertici.Length;i++)
			{
				_verticiOrig[i] = _vertici[i];
			}
		}

		/// <summary>
		/// Same vertex setup as SetData, but also overwrites the real extents, so the XMin to YMax
		/// properties and VerificaPuntamento2 follow the new rectangle.
		/// </summary>
		internal void SetData5(double XMin, double XMax, double YMin, double YMax)
		{
			this._indici = new int[4]{0, 1, 2, 3};						//index array
			this._vertici = new double[2 * 4] {XMin, YMin, XMax, YMin, XMax, YMax, XMin, YMax};			//vertex array
			this._verticiOrig = new double[this._vertici.Length];
			for (int i = 0;i < this._vertici.Length;i++)
			{
				this._verticiOrig[i] = this._vertici[i];
			}
			this._realXMinMax[0] = XMin;
            this._realXMinMax[1] = XMax;
            this._realYMinMax[0] = YMin;
            this._realYMinMax[1] = YMax;
        }
		//ri-assegna i vertici da disegnare 
		private void AssegnaCoordinateVertici(double FattoreDiScala)
		{
			// Rebuilds from _verticiOrig on every call so zoom factors do not compound: an
			// original x of 100 drawn at 0.5 gives 50, and a later draw at 2 gives 200, not 100.
			this._vertici = new double[this._verticiOrig.Length];
			for (int i = 0;i < this._vertici.Length;i++)
			{
				this._vertici[i] = this._verticiOrig[i] * FattoreDiScala;
			}
		}
		/// <summary>
		/// Scaled coordinates used for drawing and for the screen bounding box.
		/// </summary>
		double[] _vertici;				//vertici del pezzo
		double[] _verticiOrig;				//vertici del pezzo
		int[] _indici;					//indici dei vertici
		/// <summary>
		/// Unscaled extents as [min, max], read by the XMin to YMax properties.
		/// </summary>
		double[] _realXMinMax = new double[2];
		double[] _realYMinMax = new double[2];
		internal double XMin
		{
			get{return this._realXMinMax[0];}
		}
		internal double XMax
			{
			get{return this._realXMinMax[1];}
		}
		internal double YMin
		{
			get{return this._realYMinMax[0];}
		}
		internal double YMax
		{
			get{return this._realYMinMax[1];}
		}
		/// <summary>
		/// Screen-space extents as [min, max], filled by GetBoundingBox after each Draw.
		/// </summary>
		public double[] _verticeXMinMax;
		public double[] _verticeYMinMax;
		public bool _cuttable = true;	//se false, è una spazzatura da non considerare
		public string _sID = "";
		public int _nRep = 0;
		public int _nRep5 = 0;
		public CuttingType _cuttingType;
		/// <summary>
		/// Each minimum starts at double.MaxValue and each maximum at double.MinValue, the most
		/// negative double, so the first vertex replaces both. Corners at x 50 and 200 give [50,
		/// 200].
		/// </summary>
		private void GetBoundingBox()
		{
			_verticeXMinMax = new double[2] {double.MaxValue, double.MinValue};
			_verticeYMinMax = new double[2] {double.MaxValue, double.MinValue};
			for (int i = 0;i <= (_vertici.Length - 1);i += 2)
			{
				if (_vertici[i] < _verticeXMinMax[0])
					_verticeXMinMax[0] = _vertici[i];
				if (_vertici[i] > _verticeXMinMax[1])
					_verticeXMinMax[1] = _vertici[i];
				if (_vertici[i + 1] < _verticeYMinMax[0])
					_verticeYMinMax[0] = _vertici[i + 1];
				if (_vertici[i + 1] > _verticeYMinMax[1])
					_verticeYMinMax[1] = _vertici[i + 1];
			}
		}
		private void ClearHandles()
		{
			foreach(GCHandle h in m_handles)
				h.Free();
			
			m_handles.Clear();
		}

		private delegate void BeginCallback(int type);
		private delegate void VertexCallback(IntPtr data);
		private delegate void CombineCallback([In] IntPtr coords, [MarshalAs(UnmanagedType.LPArray, SizeConst = 4)] 
												  IntPtr[] data, IntPtr weight, out IntPtr outData); 
		private delegate void EdgeFlagCallback(int flag);
		private delegate void EndCallback();
		private delegate void ErrorCallback(int ErrorCode);
	}
}
