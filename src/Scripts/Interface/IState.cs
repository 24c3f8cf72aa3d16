/*
 * Declares three state-machine contracts with enter, update and exit hooks. IMagicState also adds
 * GlobalUpdate.
 */
using UnityEngine;

internal interface IEnemyFSM
{
    void OnEnter();
    void OnUpdate();
    void OnExit();
}

internal interface IMagicState
{
    void OnEnter();
    void OnUpdate();
    void OnExit();
    void GlobalUpdate();
}

internal interface IMonsterFSM
{
    void OnEnter();
    void OnUpdate();
    void OnExit();
}
