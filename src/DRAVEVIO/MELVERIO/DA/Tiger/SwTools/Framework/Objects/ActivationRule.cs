/*
 * Holds a list of Activation entries read from XML together with an order code mask, and decides
 * whether a concrete order code fits that mask; ToString lists the activations one per line.
 */
using System.Text;

namespace DRAVEVIO.MELVERIO.DA.Tiger.SwTools.Framework.Objects
{
    public class ActivationRule
    {
        public ActivationRule()
        {
        }

        /// <summary>
        /// Each activation adds its own ToString text followed by a line break, so an empty list
        /// gives an empty string.
        /// </summary>
        public override string ToString()
        {
            StringBuilder s = new StringBuilder();
            foreach (Activation item in this.Activations)
            {
                s.AppendLine(item.ToString());
            }
            return s.ToString();
        }

        /// <summary>
        /// A '*' in the mask accepts any character at that position, every other position must
        /// match exactly, and the lengths must be equal: mask "AB*D" accepts "ABCD" and "ABXD" but
        /// rejects "ABC" and "ABCDE".
        /// </summary>
        public bool IsMatch(string orderCode)
        {
            if (this.OrderCodeMask.Equals(orderCode)) return true;
            if (this.OrderCodeMask.Length != orderCode.Length) return false;

            for (int i = 0; i < this.OrderCodeMask.Length; i++)
            {
                if (!this.OrderCodeMask[i].Equals('*'))
                {
                    if (!this.OrderCodeMask[i].Equals(orderCode[i]))
                    {
                        return false;
                    }
                }
            }
            return true;
        }

        /******************** Properties ********************/
        #region "Properties"
        [System.Xml.Serialization.XmlArray]
        [System.Xml.Serialization.XmlArrayItem(ElementName = "Activation")]
        public System.Collections.Generic.List<Activation> Activations
        {
            get;
            set;
        }

        [System.Xml.Serialization.XmlAttribute("Description")]
        public string Description
        {
            get;
            set;
        }

        [System.Xml.Serialization.XmlAttribute("OrderCodeMask")]
        public string OrderCodeMask
        {
            get;
            set;
        }
        #endregion
    }
}
