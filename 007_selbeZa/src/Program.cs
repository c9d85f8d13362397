using selbeZa;
using DocumentFormat.OpenXml.Drawing.Charts;
using DocumentFormat.OpenXml.Office2013.Word;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Presentation;
using DocumentFormat.OpenXml.Spreadsheet;
using DocumentFormat.OpenXml.Wordprocessing;
using Google.Maps;
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Net.Configuration;
using System.Runtime.Remoting.Messaging;
using Body = DocumentFormat.OpenXml.Wordprocessing.Body;
using Paragraph = DocumentFormat.OpenXml.Wordprocessing.Paragraph;
using Table = DocumentFormat.OpenXml.Wordprocessing.Table;
using Text = DocumentFormat.OpenXml.Wordprocessing.Text;


namespace selbeZa
{
    /// <summary>
    /// Sistema di riferimento 2D
    /// </summary>
    public class SistemaRiferimento2D
    {
        /// <summary>
        /// Punto 2D di origine riferimento rispetto al sistema globale
        /// </summary>
        public double xo;
        /// <summary>
        /// Punto 2D di origine riferimento rispetto al sistema globale
        /// </summary>
        public double yo;
        /// <summary>
        /// Angolo rispetto al sistema di riferimento globale
        /// </summary>
        public double alfa;
        /// <summary>
        /// matrice A per il Metodo Esatto
        /// </summary>
        public Matrix matA;
        /// <summary>
        /// matrice B per il Metodo Esatto
        /// </summary>
        public Matrix matB;
        /// <summary>
        /// Metodo esatt
        /// </summary>
        public Matrix matX;
        /// <summary>
        /// Inversione asse x
        /// </summary>
        public bool bInvertX = false;
        /// <summary>
        /// Inversione asse y
        /// </summary>
        public bool bInvertY = false;

        /// <summary>
        /// Sistema di riferimento 2D
        /// </summary>
        /// <param name="xo">Punto 2D di origine riferimento rispetto al sistema globale</param>
        /// <param name="yo">Punto 2D di origine riferimento rispetto al sistema globale</param>
        /// <param name="alfa">Angolo rispetto al sistema di riferimento globale</param>
        public SistemaRiferimento2D(double xo, double yo, double alfa, bool bInvertX = false, bool bInvertY = false)
        {
            set(xo, yo, alfa);
            // The matrices are allocated once and reused by every Global2Local call, so one
            // instance should not convert from two threads at once.
            matA = new Matrix(2, 2);
            matB = new Matrix(2, 1);
            matX = new Matrix(2, 1);
            this.bInvertX = bInvertX;
            this.bInvertY = bInvertY;
        }

        /// <summary>
        /// Assegnazione nuovo sistema rispetto a quello Globale
        /// </summary>
        /// <param name="xo">Punto 2D di origine riferimento rispetto al sistema globale</param>
        /// <param name="yo">Punto 2D di origine riferimento rispetto al sistema globale</param>
        /// <param name="alfa">Angolo rispetto al sistema di riferimento globale</param>
        public void set(double xo, double yo, double alfa)
        {
            // Only the origin and angle change here; the axis inversion flags keep the values
            // given to the constructor.
            this.xo = xo;
            this.yo = yo;
            this.alfa = alfa;
        }

        /// <summary>
        /// Metodo per convertire da Locale a Globale
        /// </summary>
        /// <param name="p">2D Point</param>
        public void Local2Global(point2D p)
        {
            //p contiene le coordinate locali del punto da trasformare in Globali
            double x2, y2;
            //conversione in radianti
            double dAlfa = alfa*Math.PI/180;
            // The point is changed in place. Axis inversion is applied in local coordinates before
            // the rotation, so Global2Local undoes it last to keep the round trip consistent.
            if (bInvertX) p.x = -p.x;
            if (bInvertY) p.y = -p.y;

            // Rotation by alfa (degrees) followed by translation. Example: xo=10, yo=0, alfa=90
            // and local (1,0) give global (10,1).
            x2 = xo + p.x * Math.Cos(dAlfa) - p.y * Math.Sin(dAlfa);
            y2 = yo + p.x * Math.Sin(dAlfa) + p.y * Math.Cos(dAlfa);

            //p contiene le coordinate globali del punto convertito
            p.x = x2;
            p.y = y2;

        }

        /// <summary>
        /// Metodo per convertire da Locale a Globale Punto 3D
        /// </summary>
        /// <param name="p"></param>
        public void Local2Global(point3D p)
        {
            // The 3D overload reuses the 2D transform on x and y; z is left unchanged.
            point2D p2 = new point2D(p.x, p.y);
            Local2Global(p2);
            p.x = p2.x;
            p.y = p2.y;
        }

        /// <summary>
        /// Metodo per convertire da Globale a Locale
        /// </summary>
        /// <param name="p">2D Point da convertire</param>
        public void Global2Local(point2D p)
        {
            //p contiene le coordinate globali del punto da trasformare in Locali
            double cosA;
            //conversione in radianti
            double dAlfa = alfa * Math.PI / 180;
            cosA = dAlfa;
            /*
             * Metodo esatto CON NUMERI REALI
             * | (x2-xo) | = | cos(alfa)  -sin(alfa) | * | x1 |
             * | (y2-yo) |   | sin(alfa)   cos(alfa) |   | y1 |
             * 
             */
            matA.set(1,1, Math.Cos(dAlfa));
            // This is the same rotation matrix as in Local2Global, so solving A·X = B gives its
            // inverse. Example: global (10,1) with xo=10, yo=0, alfa=90 gives back local (1,0).
            matA.set(1,2, -Math.Sin(dAlfa));
            matA.set(2,1, Math.Sin(dAlfa));
            matA.set(2,2, Math.Cos(dAlfa));

            matB.set(1, 1, p.x - xo);
            matB.set(2, 1, p.y - yo);

            // gauss writes the solution into matX, which is then read back into p.
            matX.gauss(matA, matB);
            p.x = matX.get(1,1);
            p.y = matX.get(2,1);
            // The inversion comes after solving, mirroring the order used in Local2Global.
            if (bInvertX) p.x = -p.x;
            if (bInvertY) p.y = -p.y;
        }

        /// <summary>
        /// Metodo per convertire da Globale a Locale
        /// </summary>
        /// <param name="p">3D Point da convertire</param>
        public void Global2Local(point3D p)
        {
            // Only x and y are converted; z passes through.
            point2D p2 = new point2D(p.x, p.y);
            Global2Local(p2);
            p.x = p2.x;
            p.y = p2.y;
        }

    }
}
