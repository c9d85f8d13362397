/*
 * Ovoid-section variant of the circular uniform free-surface check. It keeps the inherited
 * behaviour and changes only the section built in createSez, which becomes a sezOvoid from Nome,
 * D, the formula type and K, plus its own type number, icon and default h of 0.5.
 */
namespace selbeZa
{
	public class csiVerIdrUniformePeloLiberoOvoid : csiVerIdrUniformePeloLiberoCirc
	{
		public csiVerIdrUniformePeloLiberoOvoid(csiComponent component) : base(component, 0)
		{
		}
		public csiVerIdrUniformePeloLiberoOvoid(csiComponent component, int index) : base(component, index)
		{
		}
		public csiVerIdrUniformePeloLiberoOvoid(csiComponent component, int index, bool bInit) : base(component, index)
		{
		}
		public override void setDefault()
		{
			base.setDefault();
			h = 0.5;
    }
    public override string objectName()
		{
			return "VerIdrUniformePeloLiberoOvoid";
		}
		public override int csiType()
		{
			return 3260;
		}
		public override int getIcon(int mode)
		{
			return 78;
    }
    public override void createSez()
    {
      sez = new sezOvoid(Nome, D, DefNet.getTipoFormula(Formula), K);
    }

    public override void draw(csiDrawMode mode)
		{
			base.draw(mode);
    }
  }
}
