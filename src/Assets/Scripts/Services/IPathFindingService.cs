/*
 * Declares full and partial paths and range checks over a FieldsMap, plus distance between two
 * fields.
 */
using System.Collections.Generic;
using Rendania;

namespace Rendania.Services {
  public interface IPathFindingService : IService {

    List<IField> PathTo(FieldsMap<IField> fieldsMap, IField from, IField to);

    /// <summary>
    /// Takes a reach limit that PathTo lacks.
    /// </summary>
    List<IField> PartialPathTo(FieldsMap<IField> fieldsMap, IField from, IField to, int reach);

    bool InRange(FieldsMap<IField> map, IField from, IField to, int reach);

    int Distance(IField from, IField to);
  }
}
