/*
 * Reports which IEC 61850 edition an IED uses, based on a description string that a caller stores
 * in EditionDescription. Edition compares that string with two standard-part texts and with the
 * "No such variable." text. EditionDisplayText turns the result into a sentence. Run does nothing
 * and SomethingWrong is always false, so this diagnosis performs no check of its own.
 */
using DRAVEVIO.MELVERIO.DA.Tiger.SwTools.Framework.Diagnostics.Interfaces;


namespace DRAVEVIO.MELVERIO.DA.Tiger.SwTools.Framework.Diagnostics.Diagnoses
{
    public class IEC61850Diagnose : IDiagnose
    {
        private readonly string _ed1Description = @"IEC 61850-7-4:2003";
        private readonly string _ed2Description = @"IEC 61850-7-4:2007";
        private readonly string _noSuchVariable = @"No such variable.";

        public IEC61850Diagnose()
        {
        }

        public void Run()
        {

        }
        public bool SomethingWrong
        {
            get { return false; }
        }

        public string EditionDescription { get; set; }

        public MenuEdition Edition
        {
            // Comparisons are exact and case-sensitive, so null or any other text, e.g. "IEC
            // 61850-7-4:2010", gives NotSupported, and only the exact "No such variable." text
            // gives Unknown.
            get
            {
                if (this.EditionDescription == _ed1Description)
                {
                    return MenuEdition.Ed1;
                }
                if (this.EditionDescription == _ed2Description)
                {
                    return MenuEdition.Ed2;
                }
                if (this.EditionDescription == _noSuchVariable)
                {
                    return MenuEdition.Unknown;
                }
                return MenuEdition.NotSupported;
            }
        }

        public string EditionDisplayText
        {
            get
            {
                string edition = string.Empty;
                switch (Edition)
                {
                    case MenuEdition.Ed1:
                        edition = "IEC61850 Edition 1";
                        break;
                    case MenuEdition.Ed2:
                        edition = "IEC61850 Edition 2";
                        break;
                    case MenuEdition.NotSupported:
                        edition = "unsupported IEC61850 Edition";
                        break;
                    case MenuEdition.Unknown:
                        edition = @"unknown IEC61850 Edition";
                        break;
                }
                // For example, Ed2 produces "IED is using IEC61850 Edition 2".
                return string.Format(@"IED is using {0}", edition);
            }
        }
    }
}
