using System;
using System.Collections;
using Rendania.AI.Actions;
using TMPro;
using UnityEngine;

// A piece on the map: a count of soldiers with their morale, standing on a field for a faction.
// The prefab carries ClickableUnit, FactionMember, MoveAble and UnitAnimator beside it.
public class Unit : HexMB, IUnit
{
    public int reach = 2;
    public int startingMorale = 50;
    public SpriteRenderer spriteRenderer;
    public SpriteRenderer flag;
    public TextMeshPro countText;
    public TextMeshPro moraleText;

    [Header("ZOOM ADJUSTMENT")]
    public Transform counters;
    public Vector3 zoomedOutScale = new Vector3(1.5f, 1.5f, 1.5f);

    bool onMap;

    public int Id { get; private set; }
    public int Count { get; private set; }
    public int Morale { get; private set; }
    public int Reach => reach;
    public bool Used { get; private set; }
    public int LastUsedTurn { get; private set; }
    public IField Field { get; private set; }
    public Vector2Int[] PatrolPath { get; private set; }
    public AIBehaviour Behaviour { get; private set; }
    public Action OnMoveComplete { get; set; }

    public IFactionMember FactionMember => GetComponent<FactionMember>();
    public IClickableUnit Clickable => GetComponent<ClickableUnit>();
    public UnitAnimator UnitAnimator => GetComponent<UnitAnimator>();
    MoveAble MoveAble => GetComponent<MoveAble>();
    Faction Faction => FactionMember.Faction;

    public void Setup(UnitSetupCommand command)
    {
        gameObject.SetActive(true);
        Id = command.id;
        Count = command.count;
        Morale = startingMorale;
        PatrolPath = command.patrolPath;
        Behaviour = command.aiBehaviour;
        FactionMember.Faction = command.faction;
        flag.sprite = AssetsReferences.GetFlagFor(command.faction);
        LastUsedTurn = GamePlayService.IsGameOn ? TurnService.TurnCount : 1;
        OnMoveComplete = null;
        Clickable.ResetState();
        PlaceOn(command.field);
        UnitsService.Register(this, Field);
        onMap = true;
        Enable();
        RefreshTexts();
        Services.DirectorService.UnitsCountChanged();
    }

    void PlaceOn(IField field)
    {
        Field = field;
        name = "Unit" + field;
        MoveAble.Setup(field, Reach);
    }

    #region State

    public void Enable()
    {
        Used = false;
        Clickable.Switch(true);
        spriteRenderer.color = Color.white;
    }

    public void Disable()
    {
        Used = true;
        Clickable.Switch(false);
        Clickable.UnHighlight();
        spriteRenderer.color = new Color(0.5f, 0.5f, 0.5f);
    }

    public int GetCombatPoints()
    {
        return (int)Math.Round(Count * (1f + Settings.UnitMoraleImpact * Morale / Settings.MaxMorale));
    }

    public void Reinforce(int count, int morale)
    {
        if (count <= 0) return;

        Morale = (Count * Morale + count * morale) / (Count + count);
        Count += count;
        RefreshTexts();
        Services.DirectorService.UnitsCountChanged();
    }

    public void KillUnits(int count)
    {
        if (count <= 0) return;

        Count = Mathf.Max(0, Count - count);
        if (Count == 0)
        {
            Die();
            return;
        }

        RefreshTexts();
        Services.DirectorService.UnitsCountChanged();
    }

    public void PercentageDamage(float percentage)
    {
        KillUnits((int)Math.Floor(Count * percentage));
    }

    public void ChangeMorale(int change)
    {
        Morale = Mathf.Clamp(Morale + change, Settings.MinMorale, Mathf.Max(Settings.MaxMorale, Morale));
        RefreshTexts();
    }

    public void AddMoraleWithoutLimit(int change)
    {
        Morale = Mathf.Max(Settings.MinMorale, Morale + change);
        RefreshTexts();
    }

    void RefreshTexts()
    {
        countText.text = Count.ToString();
        moraleText.text = Morale.ToString();
    }

    public void AdjustToZoom(float zoomFactor)
    {
        counters.localScale = Vector3.Lerp(Vector3.one, zoomedOutScale, zoomFactor);
    }

    #endregion

    #region Leaving the map

    void Die()
    {
        Log.Info("KILLED: " + this);
        UnitsService.Unregister(this, Field);
        onMap = false;
        UnitsService.UnitKilled(this);
        Unload();
    }

    public void Remove()
    {
        Log.Info("REMOVED: " + this);
        UnitsService.Unregister(this, Field);
        onMap = false;
        Unload();
    }

    void Unload()
    {
        gameObject.SetActive(false);
        UnitsPoolService.UnloadUnit(this);
    }

    #endregion

    #region Picking and moving

    public void UnitPicked()
    {
        SoundsManager.PlaySoundEffect(SoundReferences.UnitPick);
        MapService.HighlightReach(Field, Reach);
    }

    public void UnitUnpicked()
    {
        MapService.UnHighlightReach();
    }

    public void MoveTo(IField target, Action onComplete)
    {
        UnitsService.MoveStarted(this, target);
        StartCoroutine(Move(target, onComplete));
    }

    IEnumerator Move(IField target, Action onComplete)
    {
        if (target != Field)
        {
            SoundsManager.PlaySoundEffect(SoundReferences.UnitMove);
            var path = Services.PathFindingService.PathTo(MapService.Map, Field, target);
            for (var i = 1; path != null && i < path.Count - 1; i++)
            {
                yield return Walk(path[i]);
            }

            if (UnitsService.FieldIsEmpty(target))
                yield return Walk(target);
            else
                yield return Charge(target);
        }

        Resolve(target);
        FinishMove(onComplete);
    }

    IEnumerator Walk(IField field)
    {
        yield return Tween(field.Transform.position, Settings.UnitMovementSpeed, Settings.UnitMovementEasingFunc);
        MoveAble.Move(field);
    }

    // Halfway onto an occupied field: an attack on an enemy shows its outcome on the way.
    IEnumerator Charge(IField target)
    {
        var halfway = Vector3.Lerp(transform.position, target.Transform.position, 0.5f);
        Action showOutcome = null;
        var outcomeAt = 1f;

        if (UnitsService.GetFieldStatus(target, Faction) == FieldStatus.Enemy)
        {
            SoundsManager.PlaySoundEffect(SoundReferences.UnitAttackStart);
            Services.MoraleService.UnitAttacked(this, UnitsService.GetUnitAt(target).FactionMember.Faction);
            var won = UnitsService.WillWin(this, target);
            outcomeAt = won ? Settings.AttackWonEffectTime : Settings.AttackLostEffectTime;
            showOutcome = () => UnitAnimator.ShowAttack(target.Transform, won);
        }

        yield return Tween(halfway, Settings.UnitAttackSpeed, Settings.UnitAttackEasingFunc, outcomeAt, showOutcome);
    }

    IEnumerator Tween(Vector3 to, float speed, Func<float, float> easing, float markAt = 1f, Action mark = null)
    {
        var from = transform.position;
        var duration = speed > 0 ? Vector3.Distance(from, to) / speed : 0f;
        UnitAnimator.ShowMoving(true);

        for (var time = 0f; time < duration; time += Time.deltaTime)
        {
            var progress = time / duration;
            transform.position = Vector3.Lerp(from, to, easing(progress));
            if (mark != null && progress >= markAt)
            {
                mark();
                mark = null;
            }
            yield return null;
        }

        transform.position = to;
        mark?.Invoke();
        UnitAnimator.ShowMoving(false);
    }

    void Resolve(IField target)
    {
        if (target == Field)
        {
            HoldPosition();
            return;
        }

        switch (UnitsService.GetFieldStatus(target, Faction))
        {
            case FieldStatus.Empty:
                Arrive(target);
                break;
            case FieldStatus.Friendly:
                JoinUp(target);
                break;
            default:
                Fight(target);
                break;
        }
    }

    void HoldPosition()
    {
        SoundsManager.PlaySoundEffect(SoundReferences.UnitHoldsPosition);
        UnitAnimator.ShowDefence();
    }

    void Arrive(IField target)
    {
        SoundsManager.PlaySoundEffect(SoundReferences.UnitArrival);
        PlaceOn(target);
        MapService.TakeoverField(this, target);
        UnitsService.MovedTo(this, target);
    }

    // Joins the unit on the target up to the field's limit; what does not fit goes back home.
    void JoinUp(IField target)
    {
        var left = UnitsService.Reinforce(this, target);
        Services.DirectorService.UnitReinforced();

        if (left <= 0)
        {
            Remove();
            return;
        }

        Count = left;
        RefreshTexts();
        Services.DirectorService.UnitsCountChanged();
        MoveAble.Setup(Field, Reach);
    }

    void Fight(IField target)
    {
        var winFactor = UnitsService.Fight(this, target);
        Log.Info($"FIGHT: {this} on {target}, defender/attacker: {winFactor}");

        if (winFactor < 1)
        {
            PercentageDamage(winFactor);
            Arrive(target);
        }
        else
        {
            Die();
        }
    }

    void FinishMove(Action onComplete)
    {
        LastUsedTurn = TurnService.TurnCount;

        if (onMap)
            UnitsService.UnitUsed(this);
        else
            TurnService.UnitUsed(Faction);

        onComplete?.Invoke();

        var moveComplete = OnMoveComplete;
        OnMoveComplete = null;
        moveComplete?.Invoke();
    }

    #endregion

    public override string ToString()
    {
        return $"Unit {Id} {Faction} {Count}/{Morale} on {Field}";
    }
}
