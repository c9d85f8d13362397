/*
 * Holds a named section with a polygon of vertices. Its area, section-modulus and inertia getters
 * return 0 unless a derived class overrides them. The static log gathers messages only once a list
 * has been assigned to it.
 */
using System.Collections.Generic;
namespace selbeZa
{
    public class sezStruct
    {
        public string Nome;
        public Polygon Vertici;
        public static List<string> log;
        public sezStruct(string Nome)
        {
            this.Nome = Nome;
            Vertici = new Polygon();
        }
        public sezStruct(sezStruct sez)
        {
            Nome = sez.Nome;
            // Builds a new Polygon from the source's vertex list instead of reusing the source
            // Polygon object.
            Vertici = new Polygon(sez.Vertici.vertici);
        }
        public virtual double getA()
        {
            return 0;
        }
        public virtual double getWy()
        {
            return 0;
        }
        public virtual double getWz()
        {
            return 0;
        }
        public virtual double getIy()
        {
            return 0;
        }
        public virtual double getIz()
        {
            return 0;
        }
        public static void AddLog(string msg)
        {
            if (!object.Equals(log, null)) log.Add(msg);
        }
        public void addVertice(double x, double y)
        {
            // Vertices lie in the plane, so z is always 0.
            Vertici.vertici.Add(new point3D(x, y, 0));
        }
    }
}
