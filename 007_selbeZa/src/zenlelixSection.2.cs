/*
 * Section stored as a segment whose base point (X, Y) and second end (X2, Y2) are kept relative to
 * the reference returned by getRif. rotZ derives the segment's direction from those four values.
 * setLocation turns absolute picked points into relative values between syncronize(false) and
 * syncronize(true). newGraphObject starts the interactive command that creates a new section in a
 * view.
 */
using System;
using System.ComponentModel;

namespace selbeZa
{
	public class zenlelixSection:zenlelixGroup
	{
		[SdMAttribute(uSdM.m,uSdM.ft),
		DecimalAttribute(2),DescriptionAttribute("Coordinata relativa X del punto base"),
		CategoryAttribute("B) Posizione"),TypeConverter(typeof(edsLibraryDoubleConverter))]
		public double X
		{
			get{
				return getVarD("X");
			}
			set{setVar("X",value);}
		}
		
		[SdMAttribute(uSdM.m,uSdM.ft),
		DecimalAttribute(2),DescriptionAttribute("Coordinata relativa Y del punto base"),
		CategoryAttribute("B) Posizione"),TypeConverter(typeof(edsLibraryDoubleConverter))]
		public double Y
		{
			get{
				return getVarD("Y");
			}
			set{setVar("Y",value);}
		}

		[SdMAttribute(uSdM.m,uSdM.ft),
		DecimalAttribute(2),DescriptionAttribute("Coordinata relativa X del secondo estremo"),
		CategoryAttribute("B) Posizione"),TypeConverter(typeof(edsLibraryDoubleConverter))]
		public double X2
		{
			get{
				return getVarD("X2");
			}
			set{setVar("X2",value);}
		}
		
		[SdMAttribute(uSdM.m,uSdM.ft),
		DecimalAttribute(2),DescriptionAttribute("Coordinata relativa Y del secondo estremo"),
		CategoryAttribute("B) Posizione"),TypeConverter(typeof(edsLibraryDoubleConverter))]
		public double Y2
		{
			get{
				return getVarD("Y2");
			}
			set{setVar("Y2",value);}
		}

		/// <summary>
		/// Atan2 of (Y2-Y, X2-X) converted to degrees, so the value lies in -180..180. Base (0,0)
		/// with end (0,5) gives 90, end (-5,0) gives 180, and coincident points give 0. It is
		/// read-only and changes only when the points move.
		/// </summary>
		[DescriptionAttribute("Rotazione Z-Z del punto base (positivo se antiorario)"),
		CategoryAttribute("B) Posizione"),TypeConverter(typeof(edsLibraryDoubleConverter)),
		Range("[-360;360]"),Position(0,-1)]
		public double rotZ
		{
			get{
				return (Math.Atan2(Y2-Y,X2-X)*180/Math.PI);
			}
		}

	
		public zenlelixSection(zenlelixComponent component):base(component,0){}
		public zenlelixSection(zenlelixComponent component,int index):base(component,index){}
		public zenlelixSection(zenlelixComponent component,int index,bool bInit) : base(component, index, bInit)
		{
			if(bInit) init();
		}

		public override void init()
		{
			base.init();
		}

		public override void setDefault()
		{
			base.setDefault();
		}
		
		#region metodi IcsiObject
		public override string objectName()
		{
			return "Sezione";
		}
		public override string objectListName()
		{
			return "Sezioni";
		}
		public override int zenlelixType()
		{
			return 908;
		}

		#endregion

		/// <summary>
		/// Z1, Z2 and mode are not used; only planar values are stored. Example: with rif at
		/// (100,50), picked points (110,55) and (120,55) store X=10, Y=5, X2=20, Y2=5. The method
		/// returns true in every case.
		/// </summary>
		public override bool setLocation(zenlelixDrawMode mode,double X1,double Y1,double Z1,double X2,double Y2,double Z2)
		{
			//X,Y,X2 e Y2 sono in coordinate assolute sul plan proiezione all'utente
			//le coordinate di this sono refuardate all'SdM
			zenlelixRifInfo rif=getRif();
			syncronize(false);//forzata
			X=X1-rif.x;
			Y=Y1-rif.y;
			this.X2=X2-rif.x;
			this.Y2=Y2-rif.y;
			syncronize(true);//forzata, quindi registra in area di lavoro
			return true;
		}

		/// <summary>
		/// Builds command 38 for the requesting view, using a template object for this type from
		/// component.getObject that has just been given a data row and defaults. It then hands the
		/// command to switchCommand, and a non-null result makes this method return false.
		/// </summary>
		public override bool newGraphObject(zenlelixObject.zenlelixNewObjectRequest req)
		{
			zenlelixActionCommand a_cmd=new zenlelixActionCommand();
			a_cmd.cmd=38;
			a_cmd.target=req.view;
			a_cmd.zenlelixObj=component.getObject(this.zenlelixType(),0);
			a_cmd.zenlelixObj.createDataRow();
			a_cmd.zenlelixObj.setDefault();
			a_cmd.ot_type=this.zenlelixType();
			a_cmd.component=component;
			if(component.switchCommand(req.view,a_cmd)!=null)return false;
			return true;
		}		
	}
}
