/*
 * Declares the handler for changes to a repository option bag, with sender and arguments.
 */
using System;

namespace drametro.helper.rob
{
   public delegate void RepositoryOptionBagChanged(Object sender, RepositoryOptionBagChangedEventArgs e);
}
