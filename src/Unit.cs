/*
 * Holds a unit's current HP, seeded from its UnitData by ResetInstance, and lets callers add or
 * subtract HP, running an optional callback on any call that leaves the total at zero or below.
 */
using System;

public class Unit : Nullable
{
    private long m_hp;
    private UnitData m_unitData;

    public Unit(UnitData unitData)
    {
        m_unitData = unitData;
        ResetInstance();
    }

    public long HP
    {
        get { return m_hp; }
    }
    public long CurrentHP { get; protected set; }

    public UnitData UnitData { get { return m_unitData; } }

    public void ResetInstance()
    {
        if (m_unitData)
        {
            CurrentHP = m_unitData.HP;
        }
    }

    public void AddHP(long v, Action DeathCallback)
    {
        CurrentHP += v;
        if (DeathCallback != null && CurrentHP <= 0)
        {
            DeathCallback();
        }
    }
}
