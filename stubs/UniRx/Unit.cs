// Stand-in for UniRx.Unit: the value-less item that NextFrame emits.
namespace UniRx {
  public struct Unit {
    public static readonly Unit Default = new Unit();
    public override string ToString() => "()";
  }
}
