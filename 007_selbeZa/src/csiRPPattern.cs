/*
 * Models a named pattern whose values are kept as one semicolon-separated string, and converts it
 * to and from lists of EPANET.Pattern rows. fill merges consecutive EPANET rows that share an ID
 * into one object per run. save clears epanet.patterns and splits each object's string back into
 * rows of six values. The name and the values are stored in the base object's variables under the
 * keys Nome and Parameters.
 */
using System;
using System.CodeDom;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Drawing.Design;
using System.Security.Permissions;
using System.Windows.Forms;

namespace selbeZa
{
	public class csiRPPattern : csiObject
	{
		public csiRPPattern(csiComponent component) :
		base(component, 0)
		{
		}

		public csiRPPattern(csiComponent component, int index) :
		base(component, index)
		{
		}

		public csiRPPattern(csiComponent component, int index, bool bInit) :
		base(component, index)
		{
		}
		public override void setDefault()
		{
			base.setDefault();
		}
		public override void init()
		{
			base.init();
			// init fills only empty fields, so a name or values set before init are kept.
			if (Nome.Equals(""))
			{
				Nome = component.getNextName(csiType(), "Nome", "");
			}
			if (Parameters.Equals(""))
			{
				Parameters = "0.1;0.2;0.2;0.2;0.3;0.5;0.6;0.1;1.2;1.1;1.2;0.7;0.6;0.5;0.4;0.7;0.8;1.1;1.2;0.9;0.7;0.6;0.5;0.4";
			}
		}

		public override string objectName()
		{
			return "RPPattern";
		}

		public override string objectListName()
		{
			return "Patterns";
		}

		public override int csiType()
		{
			return 1111;
		}

		public override int getIcon(int mode)
		{
			return 1142;
		}

		public override csiCheck getCheck(csiObject.checkMode mode)
		{
			return csiCheck.getTrue();
		}
		public static csiRPPattern add(csiComponent component, string Nome, string Parameters)
		{
			csiRPPattern rPPattern = new csiRPPattern(component);
			// The object is given a data row, then defaults, then values, and is registered with
			// component last. An empty Nome keeps the name left by setDefault, but Parameters is
			// always overwritten, even with an empty string.
			rPPattern.createDataRow();
			rPPattern.setDefault();
			if (!Nome.Equals(""))
			{
				rPPattern.Nome = Nome;
			}
			rPPattern.Parameters=Parameters;
			component.addNewObject(rPPattern);
			return rPPattern;
		}

		public string getParametersRow()
		{
			string s = Parameters;
			s = s.Replace("[", "");
			s = s.Replace("]", "");
			return s;
		}

		public static void fill(csiComponent component, System.Collections.Generic.List<EPANET.Pattern> patterns)
		{
			string oldNome = "";
			string Parameters = "";
			
			foreach (EPANET.Pattern pattern in patterns)
			{
				// Only adjacent rows are merged, so IDs A,A,B,A give three objects: A, B and a
				// second A.
				if ((!pattern.ID.Equals(oldNome)) && (!Parameters.Equals("")))
				{
					csiRPPattern.add(component, oldNome, Parameters);
					Parameters = pattern.getParameters();
					oldNome = pattern.ID;
				}
				else
				{
					// The separator goes only between pieces, so the string never starts with ';'.
					if (!Parameters.Equals(""))
					{
						Parameters += ";";
					}
					Parameters += pattern.getParameters();
					oldNome = pattern.ID;
				}
			}
			// Adds the last run, which the loop never reaches; an empty list adds nothing.
			if (!Parameters.Equals(""))
			{
				csiRPPattern.add(component, oldNome, Parameters);
			}
		}

		public static void save(csiComponent component, EPANET epanet)
		{
			epanet.patterns.Clear();
			// Fetches objects by this class's csiType code, and each one is cast to csiRPPattern
			// in the loop.
			csiObject[] objects = component.getObjects(1111);
			if (objects != null)
			{
				foreach (csiRPPattern pattern in objects)
				{
					string[] values = pattern.Parameters.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
					if ((values != null) && (values.Length > 0))
					{
						if (values.Length <= 6)
						{
							// Unused slots stay 0, so "0.5;1" becomes a row of 0.5, 1, 0, 0, 0, 0.
							double[] s = new double[6];
							for (int i = 1; i <= values.Length; i++)
							{
								s[i - 1] = Convert.ToDouble(values[i - 1]);
							}
							epanet.patterns.Add(new EPANET.Pattern(pattern.Nome, s[0], s[1], s[2], s[3], s[4], s[5]));
						}
						else
						{
							// With 14 values, count is 2 and rest is 2: values 0–11 fill two rows,
							// and a third row takes values 12 and 13 followed by four zeros. All
							// three rows use the same Nome.
							int count = values.Length / 6;
							int rest = values.Length % 6;
							for (int c = 1; c <= count; c++)
							{
								epanet.patterns.Add(new EPANET.Pattern(pattern.Nome, Convert.ToDouble(values[(c - 1) * 6]),
									Convert.ToDouble(values[(c - 1) * 6 + 1]),
									Convert.ToDouble(values[(c - 1) * 6 + 2]),
									Convert.ToDouble(values[(c - 1) * 6 + 3]),
									Convert.ToDouble(values[(c - 1) * 6 + 4]),
									Convert.ToDouble(values[(c - 1) * 6 + 5])));
							}
							if (rest > 0)
							{
								double[] s = new double[6];
								for (int i = 1; i <= rest; i++)
								{
									s[i - 1] = Convert.ToDouble(values[count*6 + (i - 1)]);
								}
								epanet.patterns.Add(new EPANET.Pattern(pattern.Nome, s[0], s[1], s[2], s[3], s[4], s[5]));
							}
						}
					}
				}
			}
		}
#region Proprieta'
		[DisplayName("Nome")]
		[Description("Nome")]
		[CategoryAttribute("A) Generale")]
		public string Nome
		{
			get
			{
				return getVarS("Nome");
			}
			set
			{
				setVar("Nome", value);
			}
		}
		/// <summary>
		/// The property grid edits Parameters through edsPatternEditor, but the value is stored as
		/// a plain string.
		/// </summary>
		[Editor(typeof(edsPatternEditor), typeof(System.Drawing.Design.UITypeEditor))]
		[DisplayName("Parametri")]
		[Description("Parametri")]
		[CategoryAttribute("A) Generale")]
		public string Parameters
		{
			get
			{
				return getVarS("Parameters");
			}
			set
			{
				setVar("Parameters", value);
			}
		}
#endregion

	}
}
