/*
 * Named selection that stores its members as one "Elementi" text of entries "ot_type.id" joined by
 * ';', with "0" marking an empty slot. The Elementi property parses that text into
 * zenlelixObjectInSelection items by looking each id up in the component, and writes items back
 * from their getLink() text. remove, insert, up and down edit the raw text by 1-based position
 * without resolving any object. setElements stores raw text only when every entry's type is in
 * getFilter; here getFilter returns null, so it stores nothing.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace selbeZa
{
	public class zenlelixSelection:zenlelixObject,IZenlelixViewObject,IGroup
	{
		[DescriptionAttribute("Nome"),CategoryAttribute("A) Generale"),
		Position(1,1,1)]
		public string Nome
		{
			get{
				return getVarS("Nome");
			}
			// A name refused by checkPrimaryKey is not stored: showPrimaryKey is called instead
			// and the previous name stays.
			set{if(checkPrimaryKey("Nome",value))setVar("Nome",value);
				else
				showPrimaryKey("Nome");
			}
		}
		
		#region gestione elementi della selezione

		[DescriptionAttribute("Elementi del gruppo"),
		CategoryAttribute("A) Generale"),
		Position(0,-1,0)]
		public zenlelixObjectInSelection[] Elementi
		{
			// Example: "208.5;0;300.7" gives three slots with the middle one null. An entry
			// without exactly one '.', or whose object cannot be found, also stays null. Type 208
			// is looked up a second time in cmpTipologie when the component lacks it. A
			// non-numeric part makes Convert.ToInt32 throw, and "" or "0" returns null.
			get{
				string selection=getVarS("Elementi");
				if(selection.Equals("") || selection.Equals("0"))return null;
				else{
					string[] vettore=selection.Split(';');
					if(vettore.Length==0)return null;
					else
					{
						zenlelixObjectInSelection[] list=new zenlelixObjectInSelection[vettore.Length];
						for(int i=1;i<=vettore.Length;i++)
						{
							if(vettore[i-1].Equals("0"))
							list[i-1]=null;
							else
							{
								string[] vett=vettore[i-1].Split('.');
								if(vett.Length==2)//ot_type.id
								{
									int ot_type=Convert.ToInt32(vett[0]);
									int id=Convert.ToInt32(vett[1]);
									zenlelixObject zenlelixObj=component.getObject(ot_type,"ID",id.ToString());
									if(zenlelixObj==null && ot_type==208 && component.cmpTipologie!=null) zenlelixObj=component.cmpTipologie.getObject(ot_type,"ID",id.ToString());
									if(zenlelixObj!=null)
									list[i-1]=new zenlelixObjectInSelection(zenlelixObj.objectName()+"."+zenlelixObj.getName(),ot_type,id,0);
								}
							}
						}
						return list;
					}
				}
			}
			// value must not be null. The getter returns null for an empty selection, so check for
			// null before writing that result back.
			set{
				string selection="";
				for(int i=1;i<=value.Length;i++)
				{
					if(value[i-1]!=null)
						selection+=value[i-1].getLink();
					else
						selection+="0";
					if(i<value.Length)selection+=";";
				}
				setVar("Elementi",selection);
				}
		}
		
		#endregion	

		public zenlelixSelection(zenlelixComponent component):base(component,0){}
		public zenlelixSelection(zenlelixComponent component,int index):base(component,index){}
		/// <summary>
		/// bInit is not passed to the base; init runs here only when it is true.
		/// </summary>
		public zenlelixSelection(zenlelixComponent component,int index,bool bInit) : base(component, index)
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
			// The generated name goes through the Nome setter, so the primary-key check applies to
			// it too.
			Nome=component.getNextName(zenlelixType(),"");
		}
		
		#region metodi IcsiObject
		public override string objectName()
		{
			return "Selezione";
		}
		public override string objectListName()
		{
			return "Selezioni";
		}
		
		public override int zenlelixType()
		{
			return 906;
		}

		public virtual List<int> getFilter()
		{
			return null;
		}
		
		/// <summary>
		/// Null text or a null filter leaves Elementi unchanged. A single entry whose type is
		/// outside the filter rejects the whole text, so a selection is never stored in part.
		/// </summary>
		public virtual void setElements(string selection)
		{
			if(selection==null) return;
			string[] lista_id=selection.Split(';');
			if(lista_id.Length==0) return;
			
			List<int> domain=getFilter();
			if(domain==null) return;

			for(int i=1;i<=lista_id.Length;i++)
			{
				zenlelixObjectLink objLink=new zenlelixObjectLink(lista_id[i-1]);
				if(!domain.Contains(objLink.ot_type)) return;
			}
			
			setVar("Elementi", selection);
		}
		public override List<string> getViewMode(int drawmode)
		{
			return null;
		}
		
		public virtual bool includiInTavola()
		{
			return false;
		}
		
		#endregion

		public virtual void saveElements(zenlelixObjectInSelection[] list)
		{
			Elementi=list;
		}

		public virtual zenlelixObjectInSelection[] getElements()
		{
			return Elementi;
		}

		/// <summary>
		/// c is 1-based: "a;b;c" with c=2 becomes "a;c". A c outside the range keeps every entry,
		/// writes the same text back and still returns true.
		/// </summary>
		public bool remove(int c)
		{
			string selection=getVarS("Elementi");
			string[] vettore=selection.Split(';');
			if(vettore!=null && vettore.Length>0)
			{
				selection="";
				for(int i=1;i<=vettore.Length;i++)
				{
					if(i!=c)
					{
						if(!selection.Equals(""))selection+=";";
						selection+=vettore[i-1];
					}
				}
				setVar("Elementi",selection);
				return true;
			}
			else
				return false;
		}
		
		/// <summary>
		/// Joins with ';' and adds no trailing separator; an empty list gives "".
		/// </summary>
		public string makeSelectionByList(List<string> list)
		{
			string s="";
			for(int i=1;i<=list.Count;i++)
			{
				s+=list[i-1];
				if(i<list.Count)s+=";";
			}
			return s;
		}

		/// <summary>
		/// elem goes after every entry equal to elem_prec, so "a;b;c" with ("x","b") gives
		/// "a;b;x;c". When ExtStrings.existsString does not find elem_prec, the method returns
		/// false without writing.
		/// </summary>
		public bool insert(string elem,string elem_prec)
		{
			string selection=getVarS("Elementi");
			if(!ExtStrings.existsString(elem_prec,selection))return false;
			string[] vettore=selection.Split(';');
			if(vettore!=null && vettore.Length>0)
			{
				List<string> list=new List<string>();
				for(int i=1;i<=vettore.Length;i++)
				{
					list.Add(vettore[i-1]);
					if(vettore[i-1].Equals(elem_prec))list.Add(elem);
				}
				setVar("Elementi",makeSelectionByList(list));
				return true;
			}
			else
				return false;
		}

		/// <summary>
		/// Swaps entry c with the one before it (1-based): "a;b;c" with c=3 gives "a;c;b". c must
		/// be 2..count; otherwise it returns false and writes nothing.
		/// </summary>
		public bool up(int c)
		{
			string selection=getVarS("Elementi");
			string[] vettore=selection.Split(';');
			if(vettore!=null && vettore.Length>0)
			{
				if(c>=2 && c<=vettore.Length)
				{
					string s=vettore[c-2];
					vettore[c-2]=vettore[c-1];
					vettore[c-1]=s;
				}
				else
					return false;
				selection="";
				for(int i=1;i<=vettore.Length;i++)
				{
					if(!selection.Equals(""))selection+=";";
					selection+=vettore[i-1];
				}
				setVar("Elementi",selection);
			}
			return true;
		}

		/// <summary>
		/// Swaps entry c with the one after it: down(1) on "a;b;c" gives "b;a;c". c must be
		/// 1..count-1; otherwise it returns false and writes nothing.
		/// </summary>
		public bool down(int c)
		{
			string selection=getVarS("Elementi");
			string[] vettore=selection.Split(';');
			if(vettore!=null && vettore.Length>0)
			{
				if(c>=1 && c<=vettore.Length-1)
				{
					string s=vettore[c];
					vettore[c]=vettore[c-1];
					vettore[c-1]=s;
				}
				else
					return false;
				
				selection="";
				for(int i=1;i<=vettore.Length;i++)
				{
					if(!selection.Equals(""))selection+=";";
					selection+=vettore[i-1];
				}
				setVar("Elementi",selection);
			}
			return true;			
		}

	}
}
