/*
 * Non-nullable integer property whose value the ValidationEnum rule checks against DVPABRZeitraum.
 */
using System;
using cyrivo.xpo;

namespace cyrivo.app.core
{
    public class ABZR : PropertyBaseInt
    {
        protected ABZR()
        {
            AddValidation("ValidationEnum", typeof(DVPABRZeitraum)).ErrorText = "Der Abrechnungszeitraum muss angegeben werden";
            Nullable = false;
        }
    }
}
