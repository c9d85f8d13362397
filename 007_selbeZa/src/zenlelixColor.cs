/*
 * Models a drawing color that is either a plain RGB value with alpha or one of three special modes
 * (Foreground, ByLayer, ByBlock), and keeps an index into a shared static palette of 255 RGB rows.
 * Every constructor and setByName end in setColorIndex, which takes the index from the mode flags
 * or else from a first-match search of the palette; the plain Red, Green and Blue setters do not
 * refresh the index. NextColor, PreviousColor and NewColor change the instance in place. The
 * palette and the predefined color instances are static and shared, and changeForeground rewrites
 * palette row 6, which the Foreground setter and later lookups read. ToString writes the same text
 * forms that the string constructor reads.
 */
using System;
using System.Drawing;

namespace selbeZa
{
    /// <summary>
    /// The three mode flags are independent booleans and can all be true at once; setColorIndex
    /// resolves them in the order Foreground, ByBlock, ByLayer, while ToString uses Foreground,
    /// ByLayer, ByBlock.
    /// </summary>
    public class csiColor
    {
        #region Costruttori

        /// <summary>
        /// Holds 0 to 254 for a palette row, 6 for Foreground, -2 for ByLayer and -1 for ByBlock;
        /// the palette lookup also returns -1 when no row matches the RGB, so only isByBlock tells
        /// the two apart.
        /// </summary>
        private int _ColorIndex;
        /// <summary>
        /// Indice del colore all'interno della palette AutoCAD
        /// </summary>
        /// <returns>Indice del colore</returns> 
        public int ColorIndex
        {
            get
            {
                return _ColorIndex;
            }

            // Writes only the index: the RGB components and the flags stay as they were, and no
            // palette row is read here.
            set
            {
                _ColorIndex = value;
            }
        }


        /** Flag indicante che il colore corrisponde all'istantaneo foreground*/
        private bool _Foreground;
        /// <summary>
        /// system color defining foreground
        /// </summary>
        public bool Foreground
        {
            get
            {
                return _Foreground;
            }

            // Whatever value is assigned, including false, the RGB is overwritten with palette row
            // 6 as it stands now, and ColorIndex is not recomputed.
            set
            {
                _Foreground = value;
                _Red = palette[6, 0];
                _Green = palette[6, 1];
                _Blue = palette[6, 2];
            }
        }

        /** Flag indicante che il colore corrisponde a quello declinato sulla tavola degli oggetti*/
        private bool _ByLayer;
        /// <summary>
        /// system color defining that the color value is read from the table of objects
        /// </summary>
        public bool ByLayer
        {
            get
            {
                return _ByLayer;
            }

            set
            {
                // Setting this after construction leaves ColorIndex at its old value; among the
                // public members only setByName recomputes it afterwards.
                _ByLayer = value;
            }
        }

        /** Flag indicante che il colore corrisponde a quello declinato sulla tavola dei blocchi*/
        private bool _ByBlock;
        /// <summary>
        /// system color defining that the color value is read from the table of blocks
        /// </summary>
        public bool ByBlock
        {
            get
            {
                return _ByBlock;
            }

            set
            {
                // Like ByLayer, this does not refresh ColorIndex, so the -1 code appears only once
                // setColorIndex runs again.
                _ByBlock = value;
            }
        }

        /** Opacità variabile tra 0 e 255*/
        private byte _Alpha;
        /// <summary>
        /// Value for opacity variable between 0 and 255
        /// </summary>
        public byte Alpha
        {
            get
            {
                return _Alpha;
            }

            set
            {
                // Only this setter and the string constructor give a value other than 255; GetARGB
                // ignores it, while ToString and the fallback in getColor use it.
                _Alpha = value;
            }
        }


        /** Componente rossa variabile tra 0 e 255*/
        private byte _Red;
        /// <summary>
        /// Red colors value between 0 and 255
        /// </summary>
        public byte Red
        {
            get
            {
                return _Red;
            }

            set
            {
                // The index is left alone here: a color at index 0 (255, 0, 0) whose Red is set to
                // 0 still reports index 0 while holding 0, 0, 0.
                _Red = value;
            }
        }

        /** Componente verde variabile tra 0 e 255*/
        private byte _Green;
        /// <summary>
        /// Green color value between 0 and 255
        /// </summary>
        public byte Green
        {
            get
            {
                return _Green;
            }

            set
            {
                _Green = value;
            }
        }

        /** Componente Blu variabile tra 0 e 255*/
        private byte _Blue;
        /// <summary>
        /// Blue color value between 0 and 255
        /// </summary>
        public byte Blue
        {
            get
            {
                return _Blue;
            }

            set
            {
                _Blue = value;
            }
        }


        /** Creazione di un colore con valori di rosso, verde e blu uguali a 0*/
        public csiColor()
        {
            // No palette row is 0, 0, 0, so a default color ends with ColorIndex -1 and no mode
            // flag set.
            _Alpha = 255;
            _Red = 0;
            _Green = 0;
            _Blue = 0;
            _ByBlock = false;
            _ByLayer = false;
            _Foreground = false;
            setColorIndex();
        }

        /** Creazione di un colore */
        public csiColor(bool ByLayer, bool ByBlock, bool Foreground)
        {
            _Alpha = 255;
            _Red = 0;
            _Green = 0;
            _Blue = 0;
            // The flags go through the properties, and the Foreground setter copies palette row 6
            // into the RGB whatever its argument, so every instance from this constructor carries
            // row 6 (255, 255, 255 unless changeForeground ran); new csiColor(true, false, false)
            // ends as white with index -2.
            this.ByBlock = ByBlock;
            this.ByLayer = ByLayer;
            this.Foreground = Foreground;
            // With all three flags true the index is 6, because Foreground is checked first.
            setColorIndex();
        }

        /** Creazione di un colore a partire da 3 valori di rosso, verde e blu*/
        public csiColor(byte red, byte green, byte blue)
        {
            _Alpha = 255;
            _Red = red;
            _Green = green;
            _Blue = blue;
            _ByBlock = false;
            _ByLayer = false;
            _Foreground = false;
            setColorIndex();
        }

        /** Creazione di un colore a partire da un arrey con 3 valori di rosso, verde e blu*/
        public csiColor(byte[] rgb)
        {
            _Alpha = 255;
            // A null array throws NullReferenceException when Length is read; an array of 2 or 4
            // elements throws here before any component is copied, and the mode flags keep their
            // default false.
            if (rgb.Length != 3)
                throw new Exception("Array must have a length of 3.");
            _Red = rgb[0];
            _Green = rgb[1];
            _Blue = rgb[2];
            setColorIndex();
        }

        /** Creazione di un colore a partire da un intero a 4 byte utilizzato da sistema per identificare il colore*/
        public csiColor(int argb)
        {
            _Alpha = 255;
            // GetBytes follows the machine byte order; on a little-endian machine byte 0 is the
            // lowest, so 1056816 (16*65536 + 32*256 + 48) gives Red 16, Green 32, Blue 48, and the
            // top byte is dropped with alpha fixed at 255.
            byte[] intbytes = BitConverter.GetBytes(argb);
            _Red = intbytes[2];
            _Green = intbytes[1];
            _Blue = intbytes[0];
            setColorIndex();
        }
        /** Creazione di un colore a partire da un pacchetto sotto forma di stringa <b>Foreground</b>,<b>ByLayer</b>, oppure<b>ByBlock</b>,oppure i valori di rosso, verde, blu e alpha separati da spazi*/
        public csiColor(string text)
        {
            _Alpha = 255;
            _Red = 0;
            _Green = 0;
            _Blue = 0;
            // The keywords are matched exactly and case-sensitively: "bylayer" falls to the
            // numeric branch, splits into one part and leaves a black color with no flag.
            if (text.Equals("Foreground"))
                _Foreground = true;
            else if (text.Equals("ByLayer"))
                _ByLayer = true;
            else if (text.Equals("ByBlock"))
                _ByBlock = true;
            else
            {
                // Splitting on a single space turns doubled spaces into empty parts: "10  20 30"
                // gives "10", "", "20", "30", and Convert.ToByte then throws FormatException on
                // the empty Green part.
                String[] values = text.Split(' ');
                if (values.Length >= 3)
                {
                    // A part above 255 throws OverflowException and a non-numeric part throws
                    // FormatException; with fewer than three parts the color stays 0, 0, 0.
                    _Red = Convert.ToByte(values[0]);
                    _Green = Convert.ToByte(values[1]);
                    _Blue = Convert.ToByte(values[2]);
                    // Only exactly four parts set alpha: "10 20 30 128" gives alpha 128, while
                    // five or more parts read the first three and keep alpha 255.
                    if (values.Length == 4)
                        _Alpha = Convert.ToByte(values[3]);
                }
            }
            // The keyword branches set the flag fields directly, so unlike the bool constructor
            // the RGB stays 0, 0, 0; "Foreground" yields index 6 but black components.
            setColorIndex();
        }

        /// <summary>
        /// Mode flags win over the RGB, so an instance with a flag set keeps its special index
        /// whatever its components hold.
        /// </summary>
        private void setColorIndex()
        {
            if (_Foreground)
            {
                _ColorIndex = 6;
                return;
            }
            if (_ByBlock)
            {
                _ColorIndex = -1;
                return;
            }
            if (_ByLayer)
            {
                _ColorIndex = -2;
                return;
            }

            // The search returns the first matching row: 255, 0, 0 gives 0 rather than 9, and 255,
            // 255, 255 gives 6 rather than 254 while row 6 is unchanged.
            _ColorIndex = getIndexColorByRGB(_Red, _Green, _Blue);
        }

        /** Restituzione di un colore 3 valori di rosso, verde e blu*/
        public void setByName(string name)
        {
            // Names are exact and case-sensitive; an unknown name leaves the RGB as it was but
            // still recomputes the index, and no flag is cleared, so an instance with Foreground
            // set keeps index 6.
            if (name.Equals("Nero"))
            {
                _Red = 0;
                _Green = 0;
                _Blue = 0;
            }
            else if (name.Equals("Rosso"))
            {
                _Red = 255;
                _Green = 0;
                _Blue = 0;
            }
            else if (name.Equals("Giallo"))
            {
                _Red = 255;
                _Green = 255;
                _Blue = 0;
            }
            else if (name.Equals("Verde"))
            {
                _Red = 0;
                _Green = 255;
                _Blue = 0;
            }
            else if (name.Equals("Ciano"))
            {
                _Red = 0;
                _Green = 255;
                _Blue = 255;
            }
            else if (name.Equals("Blu"))
            {
                _Red = 0;
                _Green = 0;
                _Blue = 255;
            }
            else if (name.Equals("Magenta"))
            {
                _Red = 255;
                _Green = 0;
                _Blue = 255;
            }
            else if (name.Equals("Grigio"))
            {
                // 192, 192, 192 matches palette row 8, so the resulting index is 8, not the
                // 128-grey row 7.
                _Red = 192;
                _Green = 192;
                _Blue = 192;
            }
            else if (name.Equals("Automatico"))
            {
                // "Automatico" sets the same components as "Nero", so both end with index -1.
                _Red = 0;
                _Green = 0;
                _Blue = 0;
            }

            // Unlike the Red, Green and Blue setters, this path keeps ColorIndex in step with the
            // new components.
            setColorIndex();
        }

        /** <summary>Restituisce il colore successivo a quello relativo</summary>
         * <returns>Il colore successivo</returns>*/
        public csiColor NextColor()
        {
            // This changes this instance and returns it rather than a copy. Calling it on a shared
            // static such as csiColor.red changes that color for every user. Index 254 is the
            // last row, so stepping stops there.
            if (ColorIndex < 254)
            {
                // Example: the shared foreground color at index 6 steps to row 7, takes 128, 128,
                // 128, looks up index 7 and clears the Foreground flag; ByLayer and ByBlock are
                // never touched here.
                ColorIndex++;
                this.Red = palette[ColorIndex, 0];
                this.Green = palette[ColorIndex, 1];
                this.Blue = palette[ColorIndex, 2];
                _ColorIndex = getIndexColorByRGB(_Red, _Green, _Blue);
                // The Foreground flag follows the index, so stepping onto any color whose first
                // match is row 6 turns it on.
                _Foreground = (_ColorIndex == 6);
            }
            return this;
        }

        /** <summary>Restituisce un nuovo colore a caso nello spettro min RGB(0, 0, 0) e max RGB(255, 255, 255)</summary>
         * <returns>Il colore successivo</returns>*/
        public csiColor NewColor(Random r)
        {
            // Random.Next excludes its upper bound, so each component falls between 0 and 254; the
            // instance itself is changed and returned.
            this.Red = (byte)r.Next(0, 255);
            this.Green = (byte)r.Next(0, 255);
            this.Blue = (byte)r.Next(0, 255);
            // Most random triples match no palette row, so the index is usually -1; ByLayer and
            // ByBlock stay as they were.
            _ColorIndex = getIndexColorByRGB(_Red, _Green, _Blue);
            _Foreground = (_ColorIndex == 6);
            return this;
        }

        /** Restituisce il colore precedente a quello relativo*/
        public void PreviousColor()
        {
            // At index 0 or below nothing changes. Example: from index 7 the step lands on row 6,
            // takes 255, 255, 255 while the palette is unchanged, looks up 6 and sets the
            // Foreground flag.
            if (ColorIndex > 0)
            {
                ColorIndex--;
                this.Red = palette[ColorIndex, 0];
                this.Green = palette[ColorIndex, 1];
                this.Blue = palette[ColorIndex, 2];
                _ColorIndex = getIndexColorByRGB(_Red, _Green, _Blue);
                _Foreground = (_ColorIndex == 6);
            }
        }
      
        /** Restituisce una stringa indicante lo stato corrente dell'oggetto*/
        public override String ToString()
        {
            // With both ByLayer and ByBlock set this writes "ByLayer", although setColorIndex gave
            // index -1. A plain color such as new csiColor(10, 20, 30) gives "10 20 30 255", which
            // the string constructor reads back in full.
            if (_Foreground)
                return String.Format("Foreground");
            else
                if (_ByLayer)
                return String.Format("ByLayer");
            else
                if (_ByBlock)
                return String.Format("ByBlock");
            else
                return String.Format("{0} {1} {2} {3}", _Red, _Green, _Blue, _Alpha);
        }

        /** Restituisce una stringa indicante lo stato corrente dell'oggetto*/
        public string ToString(string format)
        {
            // Only the exact format text is recognised; the result names just black, red and
            // white, and shows neither alpha nor flags, so the shared byLayer color (row 6 RGB)
            // prints "255 255 255 [Bianco]".
            if (format.Equals("r g b [n]"))
            {
                if (_Red == 0 && _Green == 0 && _Blue == 0)
                    return String.Format("{0} {1} {2} [Nero]", _Red, _Green, _Blue);
                else
                    if (_Red == 255 && _Green == 0 && _Blue == 0)
                    return String.Format("{0} {1} {2} [Rosso]", _Red, _Green, _Blue);
                else
                    if (_Red == 255 && _Green == 255 && _Blue == 255)
                    return String.Format("{0} {1} {2} [Bianco]", _Red, _Green, _Blue);
                else
                    return String.Format("{0} {1} {2}", _Red, _Green, _Blue);
            }
            else
                return ToString();
        }

        /** Restituisce il valore del colore rosso, verde blu sotto forma di array*/
        public byte[] GetRGB()
        {
            // A new array is built on each call, so changing it does not touch the instance.
            byte[] rgb = { _Red, _Green, _Blue };
            return rgb;
        }

        /** Restituisce il valore del colore sotto forma di intero*/
        public int GetARGB()
        {
            // Alpha is always written as 255, whatever _Alpha holds. On a little-endian machine
            // the last byte becomes the top byte, so pure red 255, 0, 0 gives 0xFFFF0000, which as
            // an int is -65536.
            byte[] bytes = { _Blue, _Green, _Red, 255 };
            int intVal = BitConverter.ToInt32(bytes, 0);
            return intVal;
        }

        /** Verifica se il valore del colore rosso, verde blu è lo stesso*/
        public bool Equals(byte red, byte green, byte blue)
        {
            // Only the three components are compared; alpha, flags and index play no part.
            return _Red == red && _Green == green && _Blue == blue;
        }

        /** Verifica se il valore del colore rosso, verde blu è lo stesso di quello fornito in input*/
        public bool Equals(csiColor c)
        {
            // As above, only RGB counts, so the shared byLayer and foreground colors, both built
            // with row 6's white, compare equal here; a null argument throws
            // NullReferenceException. These overloads leave == and object.Equals as reference
            // comparisons.
            return _Red == c.Red && _Green == c.Green && _Blue == c.Blue;
        }

        public bool isForeground()
        {
            return _Foreground;
        }

        public bool isByLayer()
        {
            return _ByLayer;
        }

        public bool isByBlock()
        {
            return _ByBlock;
        }

        /** 
         * Restituisce l'indice della palette del colore corrispondente
         * ai valori RGB specificati
         */
        public static int getIndexColorByRGB(int red, int green, int blue)
        {
            // A linear scan of the 255 rows, 0 through 254, that stops at the first row matching
            // all three components.
            for (int i = 0; i < 255; i++)
            {
                if (csiColor.palette[i, 0] == red && csiColor.palette[i, 1] == green && csiColor.palette[i, 2] == blue)
                    return i;
            }
            return -1;
        }

        /** 
        * Restituisce il valore RGB del colore corrispondente
        * all'indice specificato
        */
        public static byte[] getRGBColorByPalette(int color)
        {
            // Any index outside 0 to 254, including the special codes -1, -2 and 6's neighbours
            // beyond range, returns black; example: 8 returns 192, 192, 192.
            if (color < 0 || color >= palette.GetLength(0))
            {
                return new byte[] { 0, 0, 0 };
            }
            byte r = (byte)(palette[color, 0]);
            byte g = (byte)(palette[color, 1]);
            byte b = (byte)(palette[color, 2]);
            return new byte[] { r, g, b };
        }

        /** Restituisce un colore di libreria a partire da uno csiColor */
        public static Color getColor(csiColor col)
        {
            // The class defines no == operator, so these are reference checks: only the shared
            // static instances themselves map to the named library colors, while new csiColor(255,
            // 0, 0) falls through to FromArgb(255, 255, 0, 0). A shared instance changed in place
            // still maps to its named color.
            if (col == csiColor.red)
                return Color.Red;
            else
                if (col == csiColor.blue)
                return Color.Blue;
            else
                if (col == csiColor.green)
                return Color.Green;
            else
                if (col == csiColor.yellow)
                return Color.Yellow;
            else
                if (col == csiColor.acqua)
                return Color.Aqua;
            else
                if (col == csiColor.fucsia)
                return Color.Fuchsia;
            else
                if (col == csiColor.grey)
                return Color.Gray;
            else
                return Color.FromArgb(col.Alpha, col.Red, col.Green, col.Blue);
        }

        #endregion Costruttori

        /// <summary>
        /// Rewrites the shared palette row that every later Foreground assignment copies; instances
        /// built earlier keep their RGB and index. After changing row 6 away from white, a 255,
        /// 255, 255 lookup first matches row 254 instead of 6.
        /// </summary>
        public static void changeForeground(byte red, byte green, byte blue)
        {
            palette[6, 0] = red;
            palette[6, 1] = green;
            palette[6, 2] = blue;
        }

        #region Atrributi di Classe statici

        /** Palette di 255 colori in uso all'interno del sistema AutoCAD ed Excel*/
        public static byte[,] palette = {
                                                   {255,0,0}, /*1  - RED */
                                                   {255,255,0}, /*2 - YELLOW*/
                                                   {0,255,0}, /*3 - GREEEN */
                                                   {0,255,255}, /*4 - CYAN*/
                                                   {0,0,255}, /*5 - BLUE*/
                                                   {255,0,255}, /*6 - MAGENTA*/
                                                   {255,255,255}, /*7 - BIANCO*/
                                                   {128,128,128}, /*8 - GREY*/
                                                   {192,192,192}, /*9 - SILVER*/
                                                   /*
                                                      RED SERIES
                                                   */
                                                  {255,0,0}, /* 10 - {255,0,0}*/
                                                  {255,127,127},/*11 - {255,127,127}*/
                                                  {204,0,0},/*12 - {204,0,0}*/
                                                  {204,102,102},/*13 - {204,102,102}*/
                                                  {153,0,0},/*14 - {153,0,0}*/
                                                  {153,76,76},/*15 - {153,76,76}*/
                                                  {127,0,0},/*16 - {127,0,0}*/
                                                  {127,63,63},/*17 - {127,63,63}*/
                                                  {76,0,0},/*18 - {76,0,0}*/
                                                  {76,38,38},/*19 - {76,38,38}*/
                                                  /*
                                                      ORANGE SERIES
                                                   */
                                                 {255,63,0},/*20 - {255,63,0}*/
                                                 {255,159,127},/*21 - {255,159,127}*/
                                                 {204,51,0},/*22 - {204,51,0}*/
                                                 {204,127,102},/*23 - {204,127,102}*/
                                                 {153,38,0},/*24 - {153,38,0}*/
                                                 {153,95,76},/*25 - {153,95,76}*/
                                                 {127,31,0},/*26 - {127,31,0}*/
                                                 {127,79,63},/*27 -{127,79,63}*/
                                                 {76,19,0},/*28 -{76,19,0}*/
                                                 {76,47,38},/*29 -{76,47,38}*/
                                                 /*
                                                     Amber SERIES
                                                  */
                                                 {255,127,0},/*30 -{255,127,0}*/
                                                 {255,191,127},/*31 -{255,191,127}*/
                                                 {204,102,0},/*32 -{204,102,0}*/
                                                 {204,153,102},/*33 -{204,153,102}*/
                                                 {153,76,0},/*34 -{153,76,0}*/
                                                 {153,114,76},/*35 -{153,114,76}*/
                                                 {127,63,0},/*36 -{127,63,0}*/
                                                 {127,95,63},/*37 -{127,95,63}*/
                                                 {76,38,0},/*38 -{76,38,0}*/
                                                 {76,57,38},/*39 -{76,57,38}*/
                                                 /*
                                                     GOLD SERIES
                                                  */
                                                 {255,191,0},/*40 -{255,191,0}*/
                                                 {255,223,127},/*41 -{255,223,127}*/
                                                 {204,153,0},/*42 -{204,153,0}*/
                                                 {204,178,102},/*43 -{204,178,102}*/
                                                 {153,114,0},/*44 -{153,114,0}*/
                                                 {153,133,76},/*45 -{153,133,76}*/
                                                 {127,95,0},/*46 -{127,95,0}*/
                                                 {127,111,63},/*47 -{127,111,63}*/
                                                 {76,57,0},/*48 -{76,57,0}*/
                                                 {76,66,38},/*49 -{76,66,38}*/
                                                 {255,255,0},/*50 -{255,255,0}*/
                                                 {255,255,127},/*51 -{255,255,127}*/
                                                 {204,204,0},/*52 -{204,204,0}*/
                                                 {204,204,102},/*53 -{204,204,102}*/
                                                 {153,153,0},/*54 -{153,153,0}*/
                                                 {153,153,76},/*55 -{153,153,76}*/
                                                 {127,127,0},/*56 -{127,127,0}*/
                                                 {127,127,63},/*57 -{127,127,63}*/
                                                 {76,76,0},/*58 -{76,76,0}*/
                                                 {76,76,38},/*59 -{76,76,38}*/
                                                 {191,255,0},/*60 -{191,255,0}*/
                                                 {223,255,127},/*61 -{223,255,127}*/
                                                 {153,204,0},/*62 -{153,204,0}*/
                                                 {178,204,102},/*63 -{178,204,102}*/
                                                 {114,153,0},/*64 -{114,153,0}*/
                                                 {133,153,76},/*65 -{133,153,76}*/
                                                 {95,127,0},/*66 -{95,127,0}*/
                                                 {111,127,63},/*67 -{111,127,63}*/
                                                 {57,76,0},/*68 -{57,76,0}*/
                                                 {66,76,38},/*69 -{66,76,38}*/
                                                 {127,255,0},/*70 -{127,255,0}*/
                                                 {191,255,127},/*71 -{191,255,127}*/
                                                 {102,204,0},/*72 -{102,204,0}*/
                                                 {153,204,102},/*73 -{153,204,102}*/
                                                 {76,153,0},/*74 -{76,153,0}*/
                                                 {114,153,76},/*75 -{114,153,76}*/
                                                 {63,127,0},/*76 -{63,127,0}*/
                                                 {95,127,63},/*77 -{95,127,63}*/
                                                 {38,76,0},/*78 -{38,76,0}*/
                                                 {57,76,38},/*79 -{57,76,38}*/
                                                 {63,255,0},/*80 -{63,255,0}*/
                                                 {159,255,127},/*81 -{159,255,127}*/
                                                 {51,204,0},/*82 -{51,204,0}*/
                                                 {127,204,102},/*83 -{127,204,102}*/
                                                 {38,153,0},/*84 -{38,153,0}*/
                                                 {95,153,76},/*85 -{95,153,76}*/
                                                 {31,127,0},/*86 -{31,127,0}*/
                                                 {79,127,63},/*87 -{79,127,63}*/
                                                 {19,76,0},/*88 -{19,76,0}*/
                                                 {47,76,38},/*89 -{47,76,38}*/
                                                 {0,255,0},/*90 -{0,255,0}*/
                                                 {127,255,127},/*91 -{127,255,127}*/
                                                 {0,204,0},/*92 -{0,204,0}*/
                                                 {102,204,102},/*93 -{102,204,102}*/
                                                 {0,153,0},/*94 -{0,153,0}*/
                                                 {76,153,76},/*95 -{76,153,76}*/
                                                 {0,127,0},/*96 -{0,127,0}*/
                                                 {63,127,63},/*97 -{63,127,63}*/
                                                 {0,76,0},/*98 -{0,76,0}*/
                                                 {38,76,38},/*99 -{38,76,38}*/
                                                {0,255,63},/*100 -{0,255,63}*/
                                                {127,255,159},/*101 -{127,255,159}*/
                                                {0,204,51},/*102 -{0,204,51}*/
                                                {102,204,127},/*103 -{102,204,127}*/
                                                {0,153,38},/*104 -{0,153,38}*/
                                                {76,153,95},/*105 -{76,153,95}*/
                                                {0,127,31},/*106 -{0,127,31}*/
                                                {63,127,79},/*107 -{63,127,79}*/
                                                {0,76,19},/*108 -{0,76,19}*/
                                                {38,76,47},/*109 -{38,76,47}*/
                                                {0,255,127},/*110 -{0,255,127}*/
                                                {127,255,191},/*111 -{127,255,191}*/
                                                {0,204,102},/*112 -{0,204,102}*/
                                                {102,204,153},/*113 -{102,204,153}*/
                                                {0,153,76},/*114 -{0,153,76}*/
                                                {76,153,114},/*115 -{76,153,114}*/
                                                {0,127,63},/*116 -{0,127,63}*/
                                                {63,127,95},/*117 -{63,127,95}*/
                                                {0,76,38},/*118 -{0,76,38}*/
                                                {38,76,57},/*119 -{38,76,57}*/
                                                {0,255,191},/*120 -{0,255,191}*/
                                                {127,255,223},/*121 -{127,255,223}*/
                                                {0,204,153},/*122 -{0,204,153}*/
                                                {102,204,178},/*123 -{102,204,178}*/
                                                {0,153,114},/*124 -{0,153,114}*/
                                                {76,153,133},/*125 -{76,153,133}*/
                                                {0,127,95},/*126 -{0,127,95}*/
                                                {63,127,111},/*127 -{63,127,111}*/
                                                {0,76,57},/*128 -{0,76,57}*/
                                                {38,76,66},/*129 -{38,76,66}*/
                                                {0,255,255},/*130 -{0,255,255}*/
                                                {127,255,255},/*131 -{127,255,255}*/
                                                {0,204,204},/*132 -{0,204,204}*/
                                                {102,204,204},/*133 -{102,204,204}*/
                                                {0,153,153},/*134 -{0,153,153}*/
                                                {76,153,153},/*135 -{76,153,153}*/
                                                {0,127,127},/*136 -{0,127,127}*/
                                                {63,127,127},/*137 -{63,127,127}*/
                                                {0,76,76},/*138 -{0,76,76}*/
                                                {38,76,76},/*139 -{38,76,76}*/
                                                {0,191,255},/*140 -{0,191,255}*/
                                                {127,223,255},/*141 -{127,223,255}*/
                                                {0,153,204},/*142 -{0,153,204}*/
                                                {102,178,204},/*143 -{102,178,204}*/
                                                {0,114,153},/*144 -{0,114,153}*/
                                                {76,133,153},/*145 -{76,133,153}*/
                                                {0,95,127},/*146 -{0,95,127}*/
                                                {63,111,127},/*147 -{63,111,127}*/
                                                {0,57,76},/*148 -{0,57,76}*/
                                                {38,66,76},/*149 -{38,66,76}*/
                                                {0,127,255},/*150 -{0,127,255}*/
                                                {127,191,255},/*151 -{127,191,255}*/
                                                {0,102,204},/*152 -{0,102,204}*/
                                                {102,153,204},/*153 -{102,153,204}*/
                                                {0,76,153},/*154 -{0,76,153}*/
                                                {76,114,153},/*155 -{76,114,153}*/
                                                {0,63,127},/*156 -{0,63,127}*/
                                                {63,95,127},/*157 -{63,95,127}*/
                                                {0,38,76},/*158 -{0,38,76}*/
                                                {38,57,76},/*159 -{38,57,76}*/
                                                {0,63,255},/*160 -{0,63,255}*/
                                                {127,159,255},/*161 -{127,159,255}*/
                                                {0,51,204},/*162 -{0,51,204}*/
                                                {102,127,204},/*163 -{102,127,204}*/
                                                {0,38,153},/*164 -{0,38,153}*/
                                                {76,95,153},/*165 -{76,95,153}*/
                                                {0,31,127},/*166 -{0,31,127}*/
                                                {63,79,127},/*167 -{63,79,127}*/
                                                {0,19,76},/*168 -{0,19,76}*/
                                                {38,47,76},/*169 -{38,47,76}*/
                                                {0,0,255},/*170 -{0,0,255}*/
                                                {127,127,255},/*171 -{127,127,255}*/
                                                {0,0,204},/*172 -{0,0,204}*/
                                                {102,102,204},/*173 -{102,102,204}*/
                                                {0,0,153},/*174 -{0,0,153}*/
                                                {76,76,153},/*175 -{76,76,153}*/
                                                {0,0,127},/*176 -{0,0,127}*/
                                                {63,63,127},/*177 -{63,63,127}*/
                                                {0,0,76},/*178 -{0,0,76}*/
                                                {38,38,76},/*179 -{38,38,76}*/
                                                {63,0,255},/*180 -{63,0,255}*/
                                                {159,127,255},/*181 -{159,127,255}*/
                                                {51,0,204},/*182 -{51,0,204}*/
                                                {127,102,204},/*183 -{127,102,204}*/
                                                {38,0,153},/*184 -{38,0,153}*/
                                                {95,76,153},/*185 -{95,76,153}*/
                                                {31,0,127},/*186 -{31,0,127}*/
                                                {79,63,127},/*187 -{79,63,127}*/
                                                {19,0,76},/*188 -{19,0,76}*/
                                                {47,38,76},/*189 -{47,38,76}*/
                                                {127,0,255},/*190 -{127,0,255}*/
                                                {191,127,255},/*191 -{191,127,255}*/
                                                {102,0,204},/*192 -{102,0,204}*/
                                                {153,102,204},/*193 -{153,102,204}*/
                                                {76,0,153},/*194 -{76,0,153}*/
                                                {114,76,153},/*195 -{114,76,153}*/
                                                {63,0,127},/*196 -{63,0,127}*/
                                                {95,63,127},/*197 -{95,63,127}*/
                                                {38,0,76},/*198 -{38,0,76}*/
                                                {57,38,76},/*199 -{57,38,76}*/
                                                {191,0,255},/*200 -191,0,255}*/
                                                {223,127,255},/*201 -{223,127,255}*/
                                                {153,0,204},/*202 -{153,0,204}*/
                                                {178,102,204},/*203 -{178,102,204}*/
                                                {114,0,153},/*204 -{114,0,153}*/
                                                {133,76,153},/*205 -{133,76,153}*/
                                                {95,0,127},/*206 -{95,0,127}*/
                                                {111,63,127},/*207 -{111,63,127}*/
                                                {57,0,76},/*208 -{57,0,76}*/
                                                {66,38,76},/*209 -{66,38,76}*/
                                                {255,0,255},/*210 -{255,0,255}*/
                                                {255,127,255},/*211 -{255,127,255}*/
                                                {204,0,204},/*212 -{204,0,204}*/
                                                {204,102,204},/*213 -{204,102,204}*/
                                                {153,0,153},/*214 -{153,0,153}*/
                                                {153,76,153},/*215 -{153,76,153}*/
                                                {127,0,127},/*216 -{127,0,127}*/
                                                {127,63,127},/*217 -{127,63,127}*/
                                                {76,0,76},/*218 -{76,0,76}*/
                                                {76,38,76},/*219 -{76,38,76}*/
                                                {255,0,191},/*220 -{255,0,191}*/
                                                {255,127,223},/*221 -{255,127,223}*/
                                                {204,0,153},/*222 -{204,0,153}*/
                                                {204,102,178},/*223 -{204,102,178}*/
                                                {153,0,114},/*224 -{153,0,114}*/
                                                {153,76,133},/*225 -{153,76,133}*/
                                                {127,0,95},/*226 -{127,0,95}*/
                                                {127,63,111},/*227 -{127,63,111}*/
                                                {76,0,57},/*228 -{76,0,57}*/
                                                {76,38,66},/*229 -{76,38,66}*/
                                                {255,0,127},/*230 -{255,0,127}*/
                                                {255,127,191},/*231 -{255,127,191}*/
                                                {204,0,102},/*232 -{204,0,102}*/
                                                {204,102,153},/*233 -{204,102,153}*/
                                                {153,0,76},/*234 -{153,0,76}*/
                                                {153,76,114},/*235 -{153,76,114}*/
                                                {127,0,63},/*236 -{127,0,63}*/
                                                {127,63,95},/*237 -{127,63,95}*/
                                                {76,0,38},/*238 -{76,0,38}*/
                                                {76,38,57},/*239 -{76,38,57}*/
                                                {255,0,63},/*240 -{255,0,63}*/
                                                {255,127,159},/*241 -{255,127,159}*/
                                                {204,0,51},/*242 -{204,0,51}*/
                                                {204,102,127},/*243 -{204,102,127}*/
                                                {153,0,38},/*244 -{153,0,38}*/
                                                {153,76,95},/*245 -{153,76,95}*/
                                                {127,0,31},/*246 -{127,0,31}*/
                                                {127,63,79},/*247 -{127,63,79}*/
                                                {76,0,19},/*248 -{76,0,19}*/
                                                {76,38,47},/*249 -{76,38,47}*/
                                                {51,51,51},/*250 -{51,51,51}*/
                                                {91,91,91},/*251 -{91,91,91}*/
                                                {132,132,132},/*252 -{132,132,132}*/
                                                {173,173,173},/*253 -{173,173,173}*/
                                                {214,214,214},/*254 -{214,214,214}*/
                                                {255,255,255},/*255 -{255,255,255}*/
        
        };

        //Colori fondamentali
        public static csiColor black = new csiColor(0, 0, 0);
        /// <summary>
        /// Static initializers run in textual order, so the palette above is filled before these
        /// constructors call getIndexColorByRGB. Indices come from first matches: red 0, yellow 1,
        /// green 2, acqua 3, blue 4, fucsia 5, white 6, grey 7; black and orange (255, 128, 0)
        /// match no row and get -1.
        /// </summary>
        public static csiColor red = new csiColor(255, 0, 0);
        public static csiColor green = new csiColor(0, 255, 0);
        public static csiColor blue = new csiColor(0, 0, 255);
        public static csiColor yellow = new csiColor(255, 255, 0);
        public static csiColor fucsia = new csiColor(255, 0, 255);
        public static csiColor acqua = new csiColor(0, 255, 255);
        public static csiColor white = new csiColor(255, 255, 255);
        public static csiColor orange = new csiColor(255, 128, 0);
        /// <summary>
        /// byLayer, byBlock and foreground all come from the bool constructor, so each holds
        /// palette row 6's RGB as it was at class initialization, with indices -2, -1 and 6.
        /// </summary>
        public static csiColor byLayer = new csiColor(true, false, false);
        public static csiColor byBlock = new csiColor(false, true, false);
        public static csiColor grey=new csiColor(128,128,128);
        public static csiColor foreground = new csiColor(false, false, true);
        #endregion Atrributi di Classe statici
    }
}
