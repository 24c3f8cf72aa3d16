/*
 * Attack state for MonsterManager's state machine. Its enter, exit and update steps are empty.
 */
using UnityEngine;
using Interfacefile;
using Playerfile;
using Datafile;
namespace Monsterfile
{
    public class MonsterAttack : IMonsterFSM
    {
        public void OnEnter()
        {
        }

        public void OnExit()
        {
        }

        public void OnUpdate()
        {

        }
    }
}
