using System;
using System.Collections.Generic;
using System.Linq;

namespace selbeZa
{
    //gestione di una polilinea
    public class polyline2D
    {
        //operazioni definite come
        //SP = start point(punto iniziale)
        //LP=Line Point x,y(punto su linea)
        //AP=Arc Point x,y(punto su arco)
        //AR= Arc Radius x (raggio di arco)
        //AA=Arc Angle x (angola di estensione arco)
        //CL= chiusura	
        public List<op> ops = new List<op>();

        public struct op
        {
            public string cod;
            public double p1;
            public double p2;
            public op(string cod, double x, double y)
            {
                this.cod = cod;
                this.p1 = x; this.p2 = y;
            }
            public op(string cod, double p)
            {
                this.cod = cod;
                this.p1 = p; this.p2 = 0;
            }
            public op(string cod)
            {
                this.cod = cod;
                this.p1 = 0; this.p2 = 0;
            }
            public override string ToString()
            {
                if (cod.Equals("SP") || cod.Equals("LP") || cod.Equals("AP"))
                    return cod + "(" + p1.ToString() + "," + p2.ToString() + ")";
                else if (cod.Equals("AR") || cod.Equals("AA"))
                    return cod + "(" + p1.ToString() + ")";
                else
                    return cod;
            }
        };
        //costruttori e metodi per gestire le operazioni
        public polyline2D(point2D startpoint)
        {
            ops.Add(new op("SP", startpoint.x, startpoint.y));
        }
        public void LinePoint(point2D pt)
        {
            ops.Add(new op("LP", pt.x, pt.y));
        }
        public void ArcPoint(point2D pt)
        {
            ops.Add(new op("AP", pt.x, pt.y));
        }
        public void ArcRadius(double radius)
        {
            ops.Add(new op("AR", radius));
        }
        public void ArcAngle(double angle)
        {
            ops.Add(new op("AA", angle));
        }
        public void Close()
        {
            ops.Add(new op("CL"));
        }
        //ritorno numero nodi
        public int getNum()
        {
            return ops.Count();
        }
        //recupero codice comando i iesimo
        public string getOp(int i)
        {
            return ops[i - 1].cod;
        }
        //recupero punto i-esimo
        public point2D getPoint(int i)
        {
            return new point2D(ops[i - 1].p1, ops[i - 1].p2);
        }
        //ricupero raggio
        public double getRadius(int i)
        {
            return ops[i - 1].p1;
        }
        //recupero angolo arco
        public double getAngle(int i)
        {
            return ops[i - 1].p1;
        }
        //output descrizione
        public override string ToString()
        {
            string s = "";
            for (int i = 1; i <= ops.Count; i++)
            {
                s += ops[i - 1].ToString();
                if (i < ops.Count) s += ";";
            }
            return s;
        }

    }
}
