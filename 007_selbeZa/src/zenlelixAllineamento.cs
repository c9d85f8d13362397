/*
 * A linear alignment element that registers in the zenlelix element framework and exposes the
 * IZenlelixPolyline interface while allowing almost no geometry editing. It reports linear
 * geometry in four named views and always passes its check. It reads vertices and length through
 * zenlelixRappresentazioneMultiLinea. Every vertex-editing member throws NotSupportedException.
 */
using System;
namespace selbeZa
{
	internal class zenlelixAllineamento : zenlelixElement, IZenlelixPolyline
	{
		public zenlelixAllineamento(zenlelixComponent component)
			: base(component)
		{
		}
		public zenlelixAllineamento(zenlelixComponent component, int index)
			: base(component, index)
		{
		}

		/// <summary>
		/// Only this constructor can run init, and only when bInit is true; the one- and
		/// two-argument forms leave initialisation to the caller.
		/// </summary>
		public zenlelixAllineamento(zenlelixComponent component, int index, bool bInit)
			: base(component, index)
		{
			if (bInit)
				init();
		}
		public override void init()
		{
			base.init();
		}
		public override void setDefault()
		{
			base.setDefault();
		}
		public override string objectName()
		{
			return "Allineamento";
		}
		public override int zenlelixType()
		{
			return 648;
		}
		public override int getIcon(int mode)
		{
			return 460;
		}
		public override String getGeometryType(String viewtype)
		{
			// The comparison is exact and case-sensitive, so only these four names yield "lineare"
			// and any other view gets an empty string; a null viewtype throws before any
			// comparison succeeds.
			if (viewtype.Equals("pianta") || viewtype.Equals("profilo") || viewtype.Equals("schema") || viewtype.Equals("mappa"))
				return "lineare";
			return "";
		}
		public override zenlelixCheck getCheck(checkMode mode)
		{
			return zenlelixCheck.getTrue();
		}
		public string checkOperation(zenlelixDrawMode mode, zenlelixPolylineOperation op)
		{
			throw new NotSupportedException();
		}

		public void setFirstPointVertex(zenlelixDrawMode mode, int index)
		{
			throw new NotSupportedException();
		}

		public void moveVertex(zenlelixDrawMode mode, int index, double dx, double dy)
		{
			throw new NotSupportedException();
		}

		public void removeVertex(int index)
		{
			throw new NotSupportedException();
		}

		public point3D getVertex(int index)
		{
			return zenlelixRappresentazioneMultiLinea.getVertex(this, index);
		}
		public void insertVertex(zenlelixDrawMode mode, int index, double x, double y)
		{
			throw new NotSupportedException();
		}

		public void insertVertexRelative(zenlelixDrawMode mode, int index, double dx, double dy)
		{
			throw new NotSupportedException();
		}

		public int getNearestVertex(zenlelixDrawMode mode, point3D[] coords, double x, double y, bool bLocal)
		{
			throw new NotSupportedException();
		}

		public void invertVertex()
		{
			throw new NotSupportedException();
		}
		/// <summary>
		/// b3D is not passed on, so 2D and 3D requests return the same multi-line length.
		/// </summary>
		public double getLunghezza(bool b3D)
		{
			return zenlelixRappresentazioneMultiLinea.getLunghezza(this);
		}
	}
}
