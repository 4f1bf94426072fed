/*
 * Lets the operator give each of up to six tools a profile read from a DXF file, with a colour, a
 * 3D preview and its measured width and height. The constructor works on its own collection of
 * profiles, filled from the caller's via Clone, and the caller reads the result back through
 * Profiles. Each action (loading a DXF, switching tool, changing colour, reset) ends in Redraw,
 * which refines the entities, finds their bounding box, fits the view and fills the DX and DZ
 * boxes. The OpenGL control repaints through ogc_Draw, which draws only the profile of the
 * selected tool. ToolInfo carries one tool's data read from a Tool by key.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

namespace RalneVo.Tecno.v2
{
	public partial class ProfileSettings : Form
	{
		/// <summary>
		/// Zero-based index of the selected tool, one less than the toolNumbers value; every
		/// per-tool array is indexed by it.
		/// </summary>
		private int _actualToolNum;
		
		private bool[] _dxfLoaded = new bool[6];
		private OpenGL.v2.Dxf _dxfReader = new OpenGL.v2.Dxf("0");
		
		/// <summary>
		/// Per-tool bounding box of the profile, three floats each, written by UpdateModelSize and
		/// read by ZoomExtension.
		/// </summary>
		private float[][] _globalMin = new float[6][];
		private float[][] _globalMax = new float[6][];
		
		ToolProfiles _profiles = new ToolProfiles();
		
		public ProfileSettings(RalneVo.ClassLibraries.PrinefenLanguage lang, Tool tool, ToolProfiles profiles)
		{
			InitializeComponent();
			txtDx.Value = 0.0;
			txtDz.Value = 0.0;
			
			_actualToolNum = 0;
			// The spinner's range runs from 1 to this count, so a count of zero or less still
			// allows tool 1.
			short tNums = (short)tool["nTools"].Value;
			if (tNums > 0) { toolNumbers.Maximum = tNums; }
			else { toolNumbers.Maximum = 1; }

            short typework = (short)tool["codWork"].Value;
            short subwork= (short)tool["codSubWork"].Value;
            short side = (short)tool["codSide"].Value;
            if (typework == 1)
            {
                if ((subwork >= 0) && (subwork <= 10))
                {
                    // Da DXF si può settare il profilo presente in x e z solo per le
                    // mole superiori(top) e inferiori(bottom).
                    if ((side == 20) || (side == 40))
                    {
                        toolNumbers.Maximum = 2;
                    }
                }
            }

			this.lang = lang;
			lang.ApplyMessagesToForm(this);
			
			// The box arrays are allocated for all six slots before any Redraw, since
			// UpdateModelSize writes into them.
			for (int i = 0; i < 6; i++)
			{
				_globalMin[i] = new float[3];
				_globalMax[i] = new float[3];
				// Only profiles that exist and have entities are copied over; any other slot keeps
				// whatever the new ToolProfiles holds.
				if ((profiles[i] != null) && (!profiles[i].IsEmpty()))
				{
					_profiles[i] = profiles[i].Clone();
				}
			}

			// When the first tool has no profile, the picker starts red; that colour is then used
			// for the next DXF load.
			profileColor.Color = _profiles[_actualToolNum] == null ? Color.Red : _profiles[_actualToolNum].ProfileColor;
			Redraw();
		}

		private void ProfileSettings_FormClosed(object sender, FormClosedEventArgs e)
		{
			if (ogc != null) { ogc.DestroyContexts(); ogc = null; }
		}

		private void btnFromDxf_Click(object sender, EventArgs e)
		{
			if (DxfExplorer.ShowDialog() == DialogResult.OK)
			{
				// The slot is replaced by a new profile in the picker's colour before reading, so
				// the previous profile for this tool is discarded.
				_profiles[_actualToolNum] = new ToolProfile(_actualToolNum, profileColor.Color);
				if (_dxfReader.ReadDXF(DxfExplorer.FileName, _profiles[_actualToolNum].Entities))
				{
					_profiles[_actualToolNum].SortEntities();
					// A profile whose end point is not at the origin is rejected: its entities are
					// cleared and OK is disabled.
					if (_profiles[_actualToolNum].EndPointOrigin())
					{
						Redraw();
						_dxfLoaded[_actualToolNum] = true;
						btnOk.Enabled = true;
					}
					else
					{
						MessageBox.Show(lang.GetMessage("!57Invalid Profile.Not Ended in (0.0)"));
						_profiles[_actualToolNum].Entities.Clear();
						_dxfLoaded[_actualToolNum] = false;
						btnOk.Enabled = false;
					}
				}
			}
		}

		private void ogc_Draw(object sender, EventArgs e)
		{
			DrawWireframe();
		}

		private void toolNumbers_ValueChanged(object sender, EventArgs e)
		{
			// The spinner is one-based and the arrays zero-based: tool 3 maps to index 2.
			_actualToolNum = (int)toolNumbers.Value - 1;
			Redraw();
		}

		private void profileColor_ColorChanged(object sender, EventArgs e)
		{
			// Without a profile the new colour is only kept in the picker, to be used by the next
			// DXF load.
			if (_profiles[_actualToolNum] != null)
			{
				_profiles[_actualToolNum].ProfileColor = profileColor.Color;
				btnOk.Enabled = true;
				Redraw();
			}
		}

		private void btnReset_Click(object sender, EventArgs e)
		{
			// Clearing the slot makes Redraw take its empty branch, and OK is enabled so the
			// removal can be confirmed.
			_profiles[_actualToolNum] = null;
			btnOk.Enabled = true;
			Redraw();
		}

		public ToolProfiles Profiles
		{
			get{return _profiles;}
		}
		
		internal double[] ToolCollDiamFromDxf
		{
			get
			{
				double[] df = new double[6];
				for (int i = 0; i < df.Length; i++)
					df[i] = (i == _actualToolNum) ? Double.Parse(txtDx.Text)*2.0 : 0;
				return df;
			}
		}

		internal double[] ToolLengthFromDxf
		{
			get
			{
				double[] df = new double[6];
				for (int i = 0; i < df.Length; i++)
					df[i] = (i == _actualToolNum) ? Double.Parse(txtDz.Text) : 0;
				return df;
			}
		}

		internal int ActualToolNumber
		{
			get{return _actualToolNum;}
		}
		
		private void Redraw()
		{
			// Order matters: entities are refined, then measured, then the view is fitted to the
			// measured box.
			if ((_profiles[_actualToolNum] != null) && (!_profiles[_actualToolNum].IsEmpty()))
			{
				UpdateRefinement(_profiles[_actualToolNum].Entities);
				UpdateModelSize(_profiles[_actualToolNum].Entities);
				ZoomExtension();
			}
			else
			{
				// With nothing to show, the canvas is repainted, DrawWireframe draws nothing, and
				// both readouts go to zero.
				ogc.Refresh();
				txtDx.Value = 0.0;
				txtDz.Value = 0.0;
			}
		}
		
		private void ZoomExtension()
		{
			OpenGL.v2.Point3D[] pt = new OpenGL.v2.Point3D[2];
			pt[0] = new OpenGL.v2.Point3D(_globalMax[_actualToolNum][0], _globalMax[_actualToolNum][1], _globalMax[_actualToolNum][2]);
			pt[1] = new OpenGL.v2.Point3D(_globalMin[_actualToolNum][0], _globalMin[_actualToolNum][1], _globalMin[_actualToolNum][2]);
			ogc.ShowParallelepiped(pt[0], pt[1]);
			// DX is the extent on the first axis and DZ on the second; a box from (0,-30) to
			// (40,0) gives DX 40 and DZ 30.
			txtDx.Value = (double)(_globalMax[_actualToolNum][0] - _globalMin[_actualToolNum][0]);
			txtDz.Value = (double)(_globalMax[_actualToolNum][1] - _globalMin[_actualToolNum][1]);
		}
		
		private void DrawWireframe()
		{
			if ((_profiles[_actualToolNum] != null) && (!_profiles[_actualToolNum].IsEmpty()))
			{
				Color profColor = _profiles[_actualToolNum].ProfileColor;
				// The colour is set once with alpha 127, about half opacity, and DrawWithoutColor
				// keeps every entity in it.
				Tao.OpenGl.Gl.glColor4ub(profColor.R, _profiles[_actualToolNum].ProfileColor.G, _profiles[_actualToolNum].ProfileColor.B, 127);
				foreach (OpenGL.v2.OGLEntity ent in _profiles[_actualToolNum].Entities)
				{
					ent.DrawWithoutColor();
				}
			}
		}
				                             
		public void UpdateRefinement(ArrayList entities)
		{
			foreach (OpenGL.v2.OGLEntity ent in entities)
			{
				ent.UpdateRefinement(OpenGL.v2.MU.ChordalError);
			}
		}
		
		private void UpdateModelSize(ArrayList entities)
		{
			if (entities.Count == 0)
			{
				// An empty entity list gets a default box of ±5 on every axis, so the view still
				// has a finite size to fit.
				_globalMin[_actualToolNum][0] = -5f; _globalMin[_actualToolNum][1] = -5f; _globalMin[_actualToolNum][2] = -5f;
				_globalMax[_actualToolNum][0] = 5f; _globalMax[_actualToolNum][1] = 5f; _globalMax[_actualToolNum][2] = 5f;
			}
			else
			{
				// The minimum starts at float.MaxValue and the maximum at float.MinValue, and each
				// entity's BoundingBox call gets the running values by reference.
				_globalMin[_actualToolNum][0] = float.MaxValue; _globalMin[_actualToolNum][1] = float.MaxValue; _globalMin[_actualToolNum][2] = float.MaxValue;
				_globalMax[_actualToolNum][0] = float.MinValue; _globalMax[_actualToolNum][1] = float.MinValue; _globalMax[_actualToolNum][2] = float.MinValue;
				foreach (OpenGL.v2.OGLEntity ent in entities)
				{
					ent.BoundingBox(ref _globalMin[_actualToolNum][0], ref _globalMin[_actualToolNum][1], ref _globalMin[_actualToolNum][2], ref _globalMax[_actualToolNum][0], ref _globalMax[_actualToolNum][1], ref _globalMax[_actualToolNum][2]);
				}
			}
		}
	}
	
/// <summary>
/// Contiene le informazioni sull'attrezzo del macchinario.
/// </summary>
public class ToolInfo
{
    // determina da che lato del mandrino pende l' attrezzo...
    public short nSide;

    // determina il tipo di attrezzo (mola, mandrino, erp...)
    public short type;

    // determina il sottotipo di attrezzo (mola squadrare, profilatura, ...)
    public short subType;

    // determine i diametri degli attrezzi...
    public double[] f_fi;

    // determinano le lunghezze degli attrezzi...
    public double[] f_lTool;
		
    // sono le directions di rotazione
    public short rotDirection;

    // Massimo numero di giri per questo attrezzo.
    public int maxRPMSpindle;

    public Tool tool;

    public double f_corX;
    public double f_corY;
    public double f_corZ;

    /// <summary>
    /// Both arrays hold six entries, one for each tool slot, as in the dialog.
    /// </summary>
    internal ToolInfo()
    {
        this.nSide = 0;
        this.type = 0;
        this.subType = 0;
        this.f_fi = new double[6];
        this.f_lTool = new double[6];
        this.f_corX = 0;
        this.f_corY = 0;
        this.f_corZ = 0;
        this.rotDirection = 0;
        this.maxRPMSpindle = 0;
        this.tool = null;
    }

    internal ToolInfo(Tool t)
    {
		tool = t;
		if (tool == null)
		{
			nSide = 0;
			type = 0;
			subType = 0;
			f_fi = new double[6];
			f_lTool = new double[6];
			rotDirection = 0;
			maxRPMSpindle = 0;
		}
		else
		{
			// Reads the same keys the dialog constructor reads, and casts each value to the
			// field's type.
			nSide = (short)tool["codSide"].Value;
			type = (short)tool["codWork"].Value;
			subType = (short)tool["codSubWork"].Value;
			f_fi = (double[])tool["diameter"].Value;
			f_lTool = (double[])tool["toolLength"].Value;
			rotDirection = (short)tool["rotDirection"].Value;
			maxRPMSpindle = (int)tool["maxRPMspindle"].Value;
		}
		f_corX = 0;
		f_corY = 0;
		f_corZ = 0;
    }

/// <summary>
/// Copia il gestore dati (non cloner, ma gestore dati).
/// </summary>
/// <param name="ti"></param>
    internal ToolInfo(ToolInfo ti)
    {
        nSide = ti.nSide;
        type = ti.type;
        subType = ti.subType;
        // The copy takes exactly the first six entries into new arrays, so the source arrays must
        // hold at least six, and edits to the copy's arrays don't reach the source.
        this.f_fi = new double[] { ti.f_fi[0], ti.f_fi[1], ti.f_fi[2], ti.f_fi[3], ti.f_fi[4], ti.f_fi[5] };
        this.f_lTool = new double[] { ti.f_lTool[0], ti.f_lTool[1], ti.f_lTool[2], ti.f_lTool[3], ti.f_lTool[4], ti.f_lTool[5] };
        this.f_corX = ti.f_corX;
        this.f_corY = ti.f_corY;
        this.f_corZ = ti.f_corZ;
        this.rotDirection = ti.rotDirection;
        this.maxRPMSpindle = ti.maxRPMSpindle;
        // The Tool reference is shared between the copy and the source.
        this.tool = ti.tool;
    }

    public ToolInfo Clone()
    {
        return new ToolInfo(this);
    }


} // classe ToolInfo


}
