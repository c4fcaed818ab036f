/*
 * Describes a type by names, description and professions, with a per-profession default check.
 */
using System.Collections.Generic;
using cyrivo.app.core;

namespace cyrivo.winform
{
 public interface IXOInfo
 {
  string Description{get;}
  List<IProfession> Profession{get;}
  string ReadableName{get;}
  System.Type Type{get;}
  string EOTypeName { get; }
  bool IsDefault(IProfession profession);
 }
}
