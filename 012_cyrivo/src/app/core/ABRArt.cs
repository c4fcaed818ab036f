/*
 * Non-nullable integer property whose value the ValidationEnum rule checks against DVPABRArt.
 */
using System;
using cyrivo.xpo;

namespace cyrivo.app.core
{
    public class ABRArt : PropertyBaseInt
    {
        protected ABRArt()
        {
            AddValidation("ValidationEnum", typeof(DVPABRArt)).ErrorText = "Die Art der Abrechnung muss angegeben werden";
            Nullable = false;
        }
    }
}
