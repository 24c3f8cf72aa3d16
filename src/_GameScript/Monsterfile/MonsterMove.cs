/*
 * Monster FSM state that does nothing on enter or exit. Each OnUpdate calls the player's
 * PlayerMove.Run and then PlayerJump.Jump through PlayerManager.singleton.
 */
using UnityEngine;
using Playerfile;

namespace Monsterfile
{
    public class MonsterMove : IMonsterFSM
    {
        public void OnEnter()
        {
           
        }

        public void OnExit()
        {
            
        }

        public void OnUpdate()
        {
            Move();
        }
        void Move()
        {
            PlayerManager playerManager = PlayerManager.singleton;
            playerManager.GetComponent<PlayerMove>().Run();
            playerManager.GetComponent<PlayerJump>().Jump();
        }
    }
}
