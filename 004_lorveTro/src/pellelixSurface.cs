/*
 * Keeps named ground surfaces as vdGroundSurface entities in the active layout of one
 * vdDocumentComponent, with a dictionary mapping each name to the entity Id. init must run before
 * the lookup methods, since they dereference surfaces and dc. Callers add or refresh a surface by
 * name and can then query heights on it or measure the volume enclosed over a polygon.
 */
using VectorDraw.Generics;
using VectorDraw.Geometry;

using VectorDraw.Professional.Components;
using VectorDraw.Professional.vdFigures;
using VectorDraw.Professional.vdPrimaries;

using selbeZa;

using System.Collections.Generic;
using System;

namespace lorveTro
{
    public static class edsSurface
    {
        public static vdDocumentComponent dc;
        /// <summary>
        /// Maps a surface name to the Id of its entity in dc's active layout; each lookup below
        /// goes through FindFromId with that Id.
        /// </summary>
        public static Dictionary<string, int> surfaces;

        /// <summary>
        /// Replaces both the document and the dictionary, so calling it again drops every surface
        /// registered before.
        /// </summary>
        public static void init()
        {
            dc = new vdDocumentComponent();
            surfaces = new Dictionary<string, int>();
        }


        /// <summary>
        /// A new name creates a surface, sets its document defaults, copies the points in order,
        /// updates it, adds it to the layout and records its Id. A known name refills the existing
        /// entity's points in place; if that entity is no longer found, nothing changes. The method
        /// returns true on both paths.
        /// </summary>
        public static bool addGroundSurface(string Name, point3D[] points)
        {
            int id = 0;
            vdGroundSurface gs;
            if (!surfaces.TryGetValue(Name, out id))
            {
                gs = new vdGroundSurface(dc.Document);
                gs.setDocumentDefaults();
                gs.Points = new gPoints();
                for (int i = 1; i <= points.Length; i++)
                {
                    gPoint p = new gPoint(points[i - 1].x, points[i - 1].y, points[i - 1].z);
                    gs.Points.Add((p));
                }

                gs.Update();
                dc.Document.ActiveLayOut.Entities.Add(gs);
                surfaces.Add(Name, gs.Id);
            }
            else
            {
                gs = dc.Document.ActiveLayOut.Entities.FindFromId(id) as vdGroundSurface;
                if (gs != null)
                {
                    gs.Points.RemoveAll();
                    for (int i = 1; i <= points.Length; i++)
                    {
                        gPoint p = new gPoint(points[i - 1].x, points[i - 1].y, points[i - 1].z);
                        gs.Points.Add(p);
                    }
                }
            }
            return true;
        }
        public static bool existsSurface(string Name)
        {
            int id = 0;
            return surfaces.TryGetValue(Name, out id);
        }
        /// <summary>
        /// Returns NaN for an unknown name, for a missing entity, or for a point outside the
        /// triangulation.
        /// </summary>
        public static double getZSurface(string Name, double x, double y)
        {
            int id = 0;
            if (!surfaces.TryGetValue(Name, out id))
            {
                return double.NaN;
            }
            gPoint p = new gPoint(x, y);

            vdGroundSurface gs = dc.Document.ActiveLayOut.Entities.FindFromId(id) as vdGroundSurface;
            if (gs != null)
            {
                // The z of p is returned after this call, so the call is relied on to fill p.z
                // when the point lies inside the triangles.
                if (gs.Triangles.IsInsideInterpolation(p))
                {
                    return p.z;
                }
                else
                {
                    return double.NaN;
                }

            }
            return double.NaN;
        }
        /// <summary>
        /// Only the layout entity is removed; the name stays in surfaces, so existsSurface still
        /// returns true for it.
        /// </summary>
        public static void removeSurface(string Name)
        {
            int id = 0;
            if (!surfaces.TryGetValue(Name, out id))
            {
                return;
            }
            vdFigure gs = dc.Document.ActiveLayOut.Entities.FindFromId(id);

            if (gs != null)
            {
                dc.Document.ActiveLayOut.Entities.RemoveItem(gs);
            }
            return;
        }

        /// <summary>
        /// Returns 0 when the polygon is null, has fewer than three points, names an unknown
        /// surface, or when the surface entity is not found. Otherwise it triangulates the polygon
        /// together with the surface points inside it and measures the volume against the first
        /// polygon vertex. When link is not empty, the triangles are also written into table 500 of
        /// component, and the result becomes their summed Volume.
        /// </summary>
        public static double calcVolumeSurfaceByPrismiRetti(csiComponent component, string Name, point3D[] points_area, string link)
        {
            int id = 0;
            if (points_area == null)
            {
                return 0.0;
            }
            if (points_area.Length < 3)
            {
                return 0.0;
            }
            vdGroundSurface gs = null;
            if (surfaces.TryGetValue(Name, out id))
            {
                gs = dc.Document.ActiveLayOut.Entities.FindFromId(id) as vdGroundSurface;
            }
            else
            {
                return 0.0;
            }


            if (gs != null)
            {
                Vector dir = new Vector();

                gPoints area = new gPoints();
                foreach (point3D p in points_area)
                {
                    area.Add(new gPoint(p.x, p.y, p.z));
                }
                vdArray<gPoints> regions = new vdArray<gPoints>();
                regions.AddItem(area);
                // Gets the surface points that fall inside the polygon. Adding them to the
                // polygon's own vertices lets the Delaunay triangulation follow the terrain inside
                // the boundary.
                gPoints regions_points = gs.Triangles.GetSliceRegionPoints(regions);
                gTriangles tri = Delaunay.Triangulate(area + regions_points);

                // The volume is measured relative to area[0] along a default-constructed Vector.
                double volume = tri.Volume(area[0], dir);
                
                if (!link.Equals(""))
				{
					if (tri != null)
					{
						// Clears table 500 before the loop, so the statistic read below covers
						// only the triangles of this call.
						component.clearData(500);
						foreach (gTriangle t in tri)
						{
							csiTriangoloTopografico tTopo = csiTriangoloTopografico.add(component, new point3D(t.P1.x, t.P1.y, t.P1.z), new point3D(t.P2.x, t.P2.y, t.P2.z), new point3D(t.P3.x, t.P3.y, t.P3.z), link);
							if (tTopo != null)
							{
								tTopo.setVar("Superficie", tTopo.getSuperficie());
								// Each triangle's base height is the z of the first polygon point.
								tTopo.QuotaBase = points_area[0].z;
								// A positive volume takes the triangle height from the surface
								// interpolated at its centre. Otherwise the three vertex heights
								// are re-read from the surface named TerraIn and averaged through
								// getZm.
								if (volume > 0)
								{
									gPoint c = t.CenterPoint();
									if (t.GetInterpolationPoint(c))
									{
										tTopo.Quota = c.z;
									}
								}
								else
								{
									tTopo.coords[0].z = getZSurface("TerraIn", tTopo.coords[0].x, tTopo.coords[0].y);
									tTopo.coords[1].z = getZSurface("TerraIn", tTopo.coords[1].x, tTopo.coords[1].y);
									tTopo.coords[2].z = getZSurface("TerraIn", tTopo.coords[2].x, tTopo.coords[2].y);
									tTopo.saveCoords(0, tTopo.coords);
									tTopo.Quota = tTopo.getZm();
								}
								// For example, Superficie 10, Quota 5 and QuotaBase 2 store a
								// Volume of 30.
								tTopo.setVar("Volume", tTopo.Superficie * (tTopo.Quota - tTopo.QuotaBase));
							}
						}

						// Apostrophes in link are doubled for the filter, so a'b becomes
						// Link='a''b'. Item 1 of the result replaces the triangulated volume.
						double[] result = component.getStatisticData2(500, "Volume", "Link='" + link.Replace("'", "''") + "'");
						if (result != null)
						{
							volume = result[1];
						}
					}
				}
				return volume;
            }
            else
            {
                return 0.0;
            }
        }



        public static point3D[] getSection(vdGroundSurface gs, point3D[] points)
        {
            List<point3D> lpt = new List<point3D>();
            return lpt.ToArray();
        }

        public static double[] calcAreasFromLine(vdGroundSurface gs, point3D[] points)
        {
            double[] ret = new double[2];
            point3D[] pttmp = getSection(gs, points);
            return ret;
        }
        public static double calcVolumeSurfaceBySezioniRagguagliate(string Name, point3D[] points)
        {
            int id = 0;
            if (!surfaces.TryGetValue(Name, out id))
            {
                return 0.0;
            }

            Vector dir = new Vector();
            gPoints area = new gPoints();
            foreach (point3D p in points)
            {
                area.Add(new gPoint(p.x, p.y, p.z));
            }

            vdGroundSurface gs = dc.Document.ActiveLayOut.Entities.FindFromId(id) as vdGroundSurface;


            return 0.0;
        }
    }

}
