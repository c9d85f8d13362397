/*
 * Carries the outcome of a validation as a status message plus bResult, with bQuery marking an
 * outcome that asks a question instead of plainly failing.
 */
namespace selbeZa
{
    public class csiCheck
    {
        #region variables
        public string status;
        public bool bResult = false;
        public bool bQuery = false;
        #endregion

        #region functions
        public csiCheck(string status, bool bResult)
        {
            this.status = status;
            this.bResult = bResult;
        }

        public void setFalse(string status)
        {
            this.status = status;
            this.bResult = false;
        }

        /// <summary>
        /// A query also sets bResult false, so a caller that reads only bResult treats it as a
        /// failure.
        /// </summary>
        public void setQuery(string status)
        {
            this.status = status;
            this.bQuery = true;
            this.bResult = false;
        }

        public static csiCheck getFalse(string status)
        {
            return new csiCheck(status, false);
        }

        public static csiCheck getTrue(string status)
        {
            return new csiCheck(status, true);
        }


        /// <summary>
        /// Success with an empty status message.
        /// </summary>
        public static csiCheck getTrue()
        {
            return new csiCheck("", true);
        }

        #endregion
    }
}
