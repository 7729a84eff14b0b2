/// <summary>
/// A view effect, identified by its EffectType, that plays on Show.
/// </summary>
public interface IVisualEffect : IHexMB {
    EffectType Type { get; }

    void Show();
}
