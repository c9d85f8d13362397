namespace selbeZa
{
    /// <summary>
    /// Etichette alfabetiche come le colonne di un foglio di calcolo: 1 = A, 26 = Z, 27 = AA.
    /// </summary>
    public class csiNumerator
    {
        public static string getAAA(int n)
        {
            string s = "";
            while (n > 0)
            {
                n--;
                s = (char)('A' + n % 26) + s;
                n /= 26;
            }
            return s;
        }
    }
}
