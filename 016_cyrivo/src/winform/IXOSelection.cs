/*
 * Exposes selected XO info entries with a topic and interface name.
 */
using System.Collections.Generic;

namespace cyrivo.winform
{
 interface IXOSelection
 {
  List<IXOInfo> SelectedXOList{get;}
  string Topic { get; }
  string InterfaceName { get; }
 }
}
