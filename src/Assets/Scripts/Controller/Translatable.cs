/*
 * Empty property attribute that marks serialized fields; it adds no behaviour of its own.
 */
namespace Rendania {
    public class Translatable : UnityEngine.PropertyAttribute { }
}
