using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Tao.OpenGl;
using Tao.Platform.Windows;

namespace RalneVo.OpenGL.v2
{
	/// <summary>
	/// A GL view: at each paint it sets an orthographic projection on ViewFrame (kept in proportion with
	/// the control), clears to BackColor and raises Draw for the owner to draw its entities.
	/// </summary>
	public class OpenGLControl : SimpleOpenGlControl
	{
		private RectangleF _viewFrame = new RectangleF(-10f, -10f, 20f, 20f);
		private float _nearClippingPlane = -1000f;
		private float _farClippingPlane = 1000f;
		private bool _contexts;

		[Category("Action")]
		public event EventHandler Draw;

		/// <summary>
		/// The rectangle of the XY plane that the view shows
		/// </summary>
		public RectangleF ViewFrame
		{
			get { return _viewFrame; }
			set { _viewFrame = value; Invalidate(); }
		}

		public float NearClippingPlane
		{
			get { return _nearClippingPlane; }
			set { _nearClippingPlane = value; Invalidate(); }
		}

		public float FarClippingPlane
		{
			get { return _farClippingPlane; }
			set { _farClippingPlane = value; Invalidate(); }
		}

		/// <summary>
		/// Fits the view to the box with opposite corners p1 and p2, with a margin of a tenth
		/// </summary>
		public void ShowParallelepiped(Point3D p1, Point3D p2)
		{
			float w = Math.Abs(p1.X - p2.X);
			float h = Math.Abs(p1.Y - p2.Y);
			float margin = Math.Max(Math.Max(w, h) * 0.1f, 1f);
			ViewFrame = new RectangleF(Math.Min(p1.X, p2.X) - margin, Math.Min(p1.Y, p2.Y) - margin, w + 2 * margin, h + 2 * margin);
		}

		/// <summary>
		/// Releases the GL contexts: the view draws no more
		/// </summary>
		public void DestroyContexts()
		{
			_contexts = false;
		}

		protected override void OnHandleCreated(EventArgs e)
		{
			base.OnHandleCreated(e);
			InitializeContexts();
			_contexts = true;
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			if (!_contexts || DesignMode)
			{
				base.OnPaint(e);
				return;
			}
			MakeCurrent();
			int w = Math.Max(Width, 1), h = Math.Max(Height, 1);
			Gl.glViewport(0, 0, w, h);
			Gl.glMatrixMode(Gl.GL_PROJECTION);
			Gl.glLoadIdentity();
			// Widen the frame on one axis so that a unit is as long on both
			float fw = _viewFrame.Width, fh = _viewFrame.Height;
			if (fw / w > fh / h)
				fh = fw * h / w;
			else
				fw = fh * w / h;
			float cx = _viewFrame.X + _viewFrame.Width / 2, cy = _viewFrame.Y + _viewFrame.Height / 2;
			Gl.glOrtho(cx - fw / 2, cx + fw / 2, cy - fh / 2, cy + fh / 2, _nearClippingPlane, _farClippingPlane);
			Gl.glMatrixMode(Gl.GL_MODELVIEW);
			Gl.glLoadIdentity();
			Gl.glClearColor(BackColor.R / 255f, BackColor.G / 255f, BackColor.B / 255f, 1f);
			Gl.glClear(Gl.GL_COLOR_BUFFER_BIT | Gl.GL_DEPTH_BUFFER_BIT);
			if (Draw != null)
				Draw(this, EventArgs.Empty);
			Gl.glFinish();
			SwapBuffers();
		}
	}
}
