using System;
using System.Drawing.Design;
using System.ComponentModel;
using zenlelix.draw;
using System.IO;

namespace selbeZa
{
    /// <summary>
    /// Map vertex whose position is held in the X, Y and Z variables of its data row.
    /// </summary>
    public class zenlelixVertice : zenlelixElement
    {
        public zenlelixVertice(zenlelixComponent component)
			: base(component)
		{
		}

		public zenlelixVertice(zenlelixComponent component, int index)
			: base(component, index)
		{
		}

		public override string objectName()
		{
			return "Vertice";
		}

		public override string objectListName()
		{
			return "Vertici";
		}

		public override int zenlelixType()
		{
			return 154;
		}



		//***Recupero icona
		public override int getIcon(int mode)
		{
			return 460;
		}




		//***Proprieta' principali di identificazione
        public virtual string getNomeElem()
        {
            // Split always yields at least one part, so this returns the text before the first
            // dot: "P1.2" gives "P1", and a name without dots is returned whole.
            string[] sA = Nome.Split('.');
            if (sA.Length > 0) return sA[0]; //Nome parziale
            return Nome;
        }


		//***Gestione visibilita elementi su proprietario
		public override string[] getHideProperties()
		{
			// Tipologia is hidden in the property grid for vertices.
			string[] sA = { "Tipologia" };
			return sA;
		}



        public point3D getPoint()
        {
            return new point3D( X, Y, Z);
        }
        public double getX()
        {
            return X;
        }
        public double getY()
        {
            return Y;
        }
        public double getZ()
        {
            return Z;
        }


        /// <summary>
        /// Each coordinate setter redraws, so setting a whole point redraws three times.
        /// </summary>
        public void setPoint( point3D pt )
        {
            X = pt.x;
            Y = pt.y;
            Z = pt.z;
        }
        public void setX( double x )
        {
            X = x;
        }
        public void setY( double y )
        {
            Y = y;
        }
        public void setZ( double z )
        {
            Z = z;
        }

		//***Metodi statici
		public static zenlelixVertice add(zenlelixComponent component, point3D pt)
		{
			//Aggiunge un nuovo vertice
			zenlelixVertice vertice = new zenlelixVertice(component);

			//Inizializzazione
			vertice.createDataRow();
			// Defaults are applied before the coordinates so they cannot overwrite them, and the
			// vertex is added to the component only once it is fully set.
			vertice.setDefault();
			vertice.X = pt.x;
			vertice.Y = pt.y;
			vertice.Z = pt.z;

			//Aggiunta nella lista
			component.addNewObject(vertice);

			//Restituisce il vertice creato
			return vertice;
		}

		/// <summary>
		/// Matches in plan only: Z is ignored and the distance must be strictly below prec. A
		/// vertex at (0,0) and pt at (3,4) are 5 apart, so prec 5 finds nothing. The first match in
		/// list order wins, and every object of ot_type is cast to zenlelixVertice.
		/// </summary>
		public static zenlelixVertice find(zenlelixComponent component, int ot_type, point3D pt, double prec)
		{
			//Scandisce tutti i vertici per cercarne uno uguale
			zenlelixObject[] objs = component.getObjects(ot_type);
			if (!Object.Equals(objs, null))
			{
				for(int j=1;j<=objs.Length;j++)
				{
					zenlelixVertice vertice = (zenlelixVertice)(objs[j-1]);
					if (Math.Sqrt(Math.Pow(vertice.getX() - pt.x, 2.0) + Math.Pow(vertice.getY() - pt.y, 2.0)) < prec)
					{
						return vertice;
					}
				}
			}

			//Restituisce null
			return null;
		}



		//***Posizione
		[Description("Posizione nell'elemento proprietario")]
		[Category("B) Posizione")]
		[Browsable(false)]
		public string LinkPos
		{
			get { return getVarS("LinkPos"); }
			set { setVar("LinkPos", value); }
		}

		[SdM(uSdM.m, uSdM.ft)]
		[Description("Coordinata relativa X del punto base")]
		[Category("B) Posizione")]
		[TypeConverter(typeof(edsLibraryDoubleConverter))]
		public double X
		{
			get { return getVarD("X"); }
			set { setVar("X", value); redraw(); }
		}

		[SdM(uSdM.m, uSdM.ft)]
		[Description("Coordinata relativa Y del punto base")]
		[Category("B) Posizione")]
		[TypeConverter(typeof(edsLibraryDoubleConverter))]
		public double Y
		{
			get { return getVarD("Y"); }
			set { setVar("Y", value); redraw(); }
		}

		[SdM(uSdM.m, uSdM.ft)]
		[Description("Coordinata relativa Z del punto base")]
		[Category("B) Posizione")]
		[TypeConverter(typeof(edsLibraryDoubleConverter))]
		public double Z
		{
			get { return getVarD("Z"); }
			set { setVar("Z", value); redraw(); }
		}





		//***Metodi su base grafico
		public override void draw(zenlelixDrawMode mode)
		{
			//Layer
            zenlelixGrafico grafico = component.getDrawObject(mode.view); // retrieve associated graph
			string layer_name = getLayerName(mode);
			mode.view.addLayer(layer_name, zenlelixColor.foreground, 0, true);
			string old_layer = mode.view.changeLayer(layer_name);


			//Mode: DRAW
			if (mode.drawmode == 0)
            {
                zenlelixStile stile = component.getStile(this.Stile);

                // default cross marker
                String marker = "puntoCroce.dwg";
                if( stile != null)
                {
                    // Only a style whose plan view is "Blocco" replaces the default cross marker
                    // with its own block.
                    if( stile.VistaPianta.Equals( "Blocco"))
                    {
                        marker = stile.BloccoPianta;
                        double scala = stile.ScalaBloccoPianta;
                    }
                }

				string pathName = component.getBlocksPath() + marker;
				// Nothing is drawn when no block is assigned or the block file is missing. The
				// block is placed at Z 0 with unit scale, whatever the vertex elevation.
				if (!marker.Equals("(non assegnato)") && File.Exists( pathName ) )
				    {
                        mode.view.setLink(getLink());
				        mode.cadView().addBlock3d(getX(), getY(), 0.0, pathName , 1, 1, 0.0, getLink());
                }
			}


			// Restores the caller's layer so later drawing does not land on this vertex's layer.
			mode.view.changeLayer(old_layer);
		}

    }
}
