/*
 * Computes uniform-flow results for one hydraulic section (sezIdr) on a bed slope pend, in one of
 * three modes chosen by tipocalcolo. Mode 0 uses a given depth hu, mode 1 first solves hu from the
 * discharge Qu, and mode 2 builds a table over depths. Calculate picks the mode, and
 * CalculateMotoUniforme fills a MotoUniforme record from the section's geometry and flow methods.
 * sez must be set before Calculate is called.
 */
using System;
using System.Collections.Generic;

namespace selbeZa {
	/// <summary>
	/// Summary description for VerIdr.
	/// </summary>
	public class VerIdr: ICsiCalc {
		/// <summary>
		/// Depth step for the table mode (tipocalcolo 2).
		/// </summary>
		public double dh = 0.1;
		private const double 
			PREC = 0.000001;
		public double 
			pend;
		public sezIdr 
			sez;
		public double 
			Qu;
		public double 
			hu;
		public double
			hc;
		public MotoUniforme 
			dati;
		public List<MotoUniforme>
			scaladeflusso;
		public int
			tipocalcolo;

		public VerIdr() {
			dati=new MotoUniforme();
			scaladeflusso=new List<MotoUniforme>();
		}

		public VerIdr(sezIdr sez,double pend,double Q) {
			dati=new MotoUniforme();
			scaladeflusso=new List<MotoUniforme>();
			this.sez=sez;
			// The discharge constructor selects mode 1 and computes immediately.
			tipocalcolo=1;
			this.pend=pend;
			Qu=Q;
			Calculate();
		}


		public void Calculate() {
			switch(tipocalcolo) {
				case 0:
					CalculateMotoUniforme(dati,hu,pend);
					break;
				case 1:
					hu=sez.gethu(Qu,pend);
					CalculateMotoUniforme(dati,hu,pend);
					break;
				case 2:
					double hi=0.0;
					// Example: getHTot 1.0 with dh 0.1 gives nval 10 and heights 0.1 up to 1.0.
					// Rows are appended to scaladeflusso, which is never cleared here.
					int nval=System.Convert.ToInt32(sez.getHTot()/dh);
					MotoUniforme m;
					for(int i=1;i<=nval;i++) {
						hi+=dh;
						m=new MotoUniforme();
						CalculateMotoUniforme(m,hi,pend);
						scaladeflusso.Add(m);
					}
					break;
			}
		}

		public void CalculateMotoUniforme(MotoUniforme mu,double h,double pend) {//Calcolo principali parametri
			mu.h=h;
			mu.chi=sez.getChi(h);
			mu.corda=sez.getCorda(h);
			mu.sigma=sez.getSigma(h);
			mu.R=sez.getRi(h);
			mu.V=sez.getVu(h,pend);
			mu.Q=sez.getQu(h,pend);
			// Filling as a percentage of full height; h 0.3 in a 1.2 section gives 25.
			mu.Gr=(h/sez.getHTot())*100;
			mu.H=sez.getH(h,mu.Q);
			mu.Zita=sez.getZita(h);
			mu.Stot=sez.getSpinta(mu.Q,mu.h,mu.Zita);
			mu.Qmax=sez.getQuMax(pend);
			mu.hc=sez.gethc(mu.Q);
			// At full height the width can be 0, and getVc/getQc would then throw through
			// SetError, so Vc, Qc and Froude stay 0 there.
			if(h<sez.getHTot()) {
				mu.Vc=sez.getVc(h);
				mu.Qc=sez.getQc(h);
				mu.Froude=sez.getFr(h,pend);
			}
		}

		#region Metodi di input-output
		public void csiSetData(string jsonData) {
		}
		public void csiCalc(string jsonCmd) {
		}
		public string csiGetResult() {
			return "";
		}
		#endregion

		public class MotoUniforme {
			public double h,corda,chi,sigma,R,V,Q,Gr,H,Zita,Stot,Qmax,hc,Vc,Qc,Froude;
		}
	}
}
