/*
 * Vertex holding a point X, Y, Z and a hidden LinkPos, with accessors that mirror point3D. Each
 * coordinate setter stores its value and then calls redraw. The static add creates and registers a
 * vertex at a point, and find returns the first vertex of a given type within a planar distance.
 * draw places a block symbol at the vertex on the vertex's own layer when drawing in plan mode.
 */
using System;
using System.IO;
using System.ComponentModel;
namespace selbeZa
{
	public class csiVertice:csiElement
	{
		
		[DescriptionAttribute("Posizione nell'elemento proprietario"),
		CategoryAttribute("B) Posizione"),Browsable(false)]
		public string LinkPos
		{
			get{return getVarS("LinkPos");}
			set{setVar("LinkPos",(object)value);}
		}
		
		[SdMAttribute(uSdM.m,uSdM.ft),
		DescriptionAttribute("Coordinata relativa X del punto base"),
		CategoryAttribute("B) Posizione"),TypeConverter(typeof(edsLibraryDoubleConverter))]
		public double X
		{
			get{return getVarD("X");}
			set{setVar("X",(object)value);
				redraw();}
		}

		[SdMAttribute(uSdM.m,uSdM.ft),
		DescriptionAttribute("Coordinata relativa Y del punto base"),
		CategoryAttribute("B) Posizione"),TypeConverter(typeof(edsLibraryDoubleConverter))]
		public double Y
		{
			get{return getVarD("Y");}
			set{setVar("Y",(object)value);
				redraw();}
		}

		[SdMAttribute(uSdM.m,uSdM.ft),
		DescriptionAttribute("Coordinata relativa Z del punto base"),
		CategoryAttribute("B) Posizione"),TypeConverter(typeof(edsLibraryDoubleConverter))]
		public double Z
		{
			get{return getVarD("Z");}
			set{setVar("Z",(object)value);
				redraw();}
		}

		public csiVertice(csiComponent component):base(component){}
		public csiVertice(csiComponent component,int index):base(component,index){}

		public override string objectName()
		{
			return "Vertice";
		}

		public override string objectListName()
		{
			return "Vertici";
		}

		public override int csiType()
		{
			return 154;
		}
		
		public override int getIcon(int mode)
		{
			return 0x1CC;
		}

		/// <summary>
		/// Returns the part of Nome before the first '.': "P3.2" gives "P3", and a name without '.'
		/// comes back whole.
		/// </summary>
		public virtual string getNomeElem()
		{
			string[] vettore=Nome.Split('.');
			if(vettore.Length>0)return vettore[0];
			return Nome;
		}
		
		
				
		public override string[] getHideProperties()
		{
		  return new string[]{"Tipologia"};
		}

		#region ====================gestione point3D===========================
		public point3D getPoint()
		{
			return new point3D(X,Y,Z);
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
		/// Each of the three assignments runs its own redraw.
		/// </summary>
		public void setPoint(point3D pt)
		{
			X=pt.x;Y=pt.y;Z=pt.z;
		}
		public void setX(double x)
		{
			X=x;
		}

		public void setY(double y)
		{
			Y=y;
		}
		public void setZ(double z)
		{
			Z=z;
		}

		#endregion
		
		#region ===================operazioni su Vertici/punto3D============
		/// <summary>
		/// The coordinates are set after setDefault, so they override any defaults, and each
		/// assignment redraws before the vertex is added to the component.
		/// </summary>
		public static csiVertice add(csiComponent component,point3D pt)
		{
			csiVertice vert=new csiVertice(component);
			vert.createDataRow();
			vert.setDefault();
			vert.X=pt.x;
			vert.Y=pt.y;
			vert.Z=pt.z;
			component.addNewObject(vert);
			return vert;
		}
		
		/// <summary>
		/// Distance is measured in the plane and Z is ignored. A vertex matches only when it is
		/// strictly closer than prec: pt (3,4) against a vertex at (0,0) gives 5, so prec 5 does
		/// not match and prec 0 never matches. The first match in getObjects order is returned, and
		/// every object of ot_type must be a csiVertice or the cast throws.
		/// </summary>
		public static csiVertice find(csiComponent component,int ot_type,point3D pt,double prec)
		{
			csiObject[] vertici=component.getObjects(ot_type);
			if(vertici!=null)
			{
		    	for(int i=1;i<=vertici.Length;i++)
		    	{
	   	   			csiVertice v=(csiVertice)vertici[i-1];
					double dist=Math.Sqrt(Math.Pow(v.getX()-pt.x,2)+Math.Pow(v.getY()-pt.y,2));
					if(dist<prec)return v;
				}
			}
			return null;
		}
		#endregion =============================================================

		#region ====================vista plan==============================
		public override void draw(csiDrawMode mode)
		{
			csiObject vw=component.getDrawObject(mode.view);
			string thisLayerName=getLayerName(mode);
			mode.view.addLayer(thisLayerName, csiColor.foreground, 0, true);
			// changeLayer returns the previous layer, which is restored at the end so later
			// drawing is not left on this vertex's layer.
			string idruls_1=mode.view.changeLayer(thisLayerName);

			// Only drawmode 0 draws anything. The block defaults to "puntoCroce.dwg", and a style
			// whose VistaPianta is "Blocco" supplies its own block. "(non assegnato)" or a file
			// missing from the blocks path draws nothing. Otherwise the link is set on the view
			// and the block is inserted at (X, Y, 0).
			if (mode.drawmode == 0)
			{
				csiStile st=component.getStile(Stile);
				String nomeBlocco="puntoCroce.dwg";
				double scalaBlocco=1d;
				if (st != null)
				{
					if (st.VistaPianta.Equals("Blocco"))
					{
						nomeBlocco=st.BloccoPianta;
						scalaBlocco=st.ScalaBloccoPianta;
					}
				}
				if (!nomeBlocco.Equals("(non assegnato)"))
				if(File.Exists(component.getBlocksPath()+nomeBlocco))
				{
					mode.view.setLink(getLink());
					mode.cadView().addBlock3d(getX(),getY(),0,component.getBlocksPath()+nomeBlocco,1,1,0,getLink(),false);
				}
			}
			mode.view.changeLayer(idruls_1);
		}
		#endregion
	}
}
