/*
 * Two-point section object (type 908) whose base point X,Y and second end X2,Y2 are stored
 * relative to the reference returned by getRif. The Z-Z rotation is derived from these points
 * rather than stored. setLocation turns absolute drawing coordinates into the relative values, and
 * newGraphObject starts interactive creation by sending the component a command that carries a
 * fresh default object.
 */
using System;
using System.ComponentModel;
using csiUtility;
using csiUtility.PropertyGrid;

namespace selbeZa
{
    public class csiSection : csiGroup
    {
        //***Costruttori
        public csiSection( csiComponent component ) : base (component, 0)
        {
        }
        public csiSection(csiComponent component, int index)
            : base(component, index)
        {
        }
        public csiSection(csiComponent component, int index, bool bInit)
            : base(component, index, bInit)
        {
            if (bInit) init();
        }
        public override void init()
        {
            base.init();
        }
        public override void setDefault()
        {
            base.setDefault();
        }


		//***Metodi generici
        public override string objectName()
        {
            return "Sezione";
        }
        public override string objectListName()
        {
            return "Sezioni";
        }
        public override int csiType()
        {
            return 908;
        }



		//***Metodi grafici
		public override bool setLocation( csiDrawMode mode, double X1, double Y1, double Z1, double X2, double Y2, double Z2)
		{
	        //Serve il riferimento della sezione corrente
			csiRifInfo r = this.getRif();

			//Calcola
            this.syncronize(false);
			// Absolute coordinates minus the reference origin: with X1 = 105 and r.x = 100, X
			// becomes 5. Z1 and Z2 are not stored.
			this.X = X1- r.x;
			this.Y = Y1- r.y;
			this.X2 = X2- r.x;
			this.Y2 = Y2- r.y;
			// The four writes sit between syncronize(false) and syncronize(true), and the method
			// returns true in every case.
			this.syncronize(true);
			
			//OK!
			return true;
		}


        //***Metodi interattivi
        public override bool newGraphObject(csiNewObjectRequest req)
        {
            //Oggetto di comando
            csiActionCommand cmd = new csiActionCommand();
            cmd.cmd = 38;
            cmd.target = req.view;
            // A new object of this same type comes from the component and gets a data row and
            // defaults before the command is sent.
            cmd.csiObj =component.getObject(csiType(),0);
            cmd.csiObj.createDataRow();
            cmd.csiObj.setDefault();
            cmd.ot_type = csiType();
            cmd.component = component;

            //Invia l'evento
            if (!Object.Equals(component.switchCommand(req.view, cmd), null)) return false;
            // Reached only when switchCommand returns null; any non-null result makes the method
            // return false.
            return true;
        }

		//***Proprieta' geometriche
		[SdM(uSdM.m, uSdM.ft)]
		[Decimal(2)]
		[Description("Coordinata relativa X del punto base")]
		[Category("B) Posizione")]
		[TypeConverter(typeof(edsLibraryDoubleConverter))]
		public double X
		{
			get { return getVarD("X"); }
			set { setVar("X", value); }
		}
		
		[SdM(uSdM.m, uSdM.ft)]
		[Decimal(2)]
		[Description("Coordinata relativa Y del punto base")]
		[Category("B) Posizione")]
		[TypeConverter(typeof(edsLibraryDoubleConverter))]
		public double Y
		{
			get { return getVarD("Y"); }
			set { setVar("Y", value); }
		}

		[SdM(uSdM.m, uSdM.ft)]
		[Decimal(2)]
		[Description("Coordinata relativa X del secondo estremo")]
		[Category("B) Posizione")]
		[TypeConverter(typeof(edsLibraryDoubleConverter))]
		public double X2
		{
			get { return getVarD("X2"); }
			set { setVar("X2", value); }
		}
		
		[SdM(uSdM.m, uSdM.ft)]
		[Decimal(2)]
		[Description("Coordinata relativa Y del secondo estremo")]
		[Category("B) Posizione")]
		[TypeConverter(typeof(edsLibraryDoubleConverter))]
		public double Y2
		{
			get { return getVarD("Y2"); }
			set { setVar("Y2", value); }
		}

		[Description("Rotazione Z-Z del punto base (positivo se antiorario)")]
		[Category("B) Posizione")]
		[TypeConverter(typeof(edsLibraryDoubleConverter))]
		[Position(0,-1)]
		[Range("[-360;360]")]
		public double rotZ
        {
				//Lettura
				get
				    {
					// Direction of the segment from the base point to the second end, in degrees
					// from the X axis, between -180 and 180. Example: X,Y = 0,0 and X2,Y2 = 0,1
					// give 90.
					return Math.Atan2((Y2 - Y), (X2 - X)) * 180.0 / (Math.PI);
				    }
        }

    }
}
