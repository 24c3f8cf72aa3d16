/*
 * Keeps shared string constants so every script uses the same spelling. The prefix tells the kind:
 * BOOL_, TRIGGER_ and INT_ are animator parameters, BUTTON_ are input buttons, TAG_ are object
 * tags, and SC_ are scene names.
 */
using UnityEngine;

namespace Interfacefile
{
    public static class IString
    {
        /// <summary>
        /// Each value must match a parameter name in the Animator controller exactly, including
        /// case.
        /// </summary>
        public const string BOOL_isRun = "isRun";
        public const string BOOL_isAttack = "isAttack";
        public const string TRIGGER_roll = "roll";
        public const string BOOL_isRoll = "isRoll";
        public const string BOOL_isJump = "isJump";
        public const string BOOL_isFall = "isFall";
        public const string TRIGGER_attack = "attack";
        public const string INT_combo = "combo";
        public const string BOOL_isHangingAttack = "isHangingAttack"; 

        /* Button */
        public const string BUTTON_Attack = "Attack";
        /// <summary>
        /// A button value must equal an input name set in the project's input settings; the value
        /// counts, not the constant's name.
        /// </summary>
        public const string BUTTON_Jump = "Jump";
        public const string BUTTON_Roll = "Roll";
        public const string BUTTON_ChangeMagic = "ChangeMagic";
        public const string BUTTON_Interact = "Interact";
        public const string BUTTON_Magic = "Magic";
        public const string BUTTON_UseTool = "UsetTool";
        public const string BUTTON_Monster = "Monster";
        /* Tag */
        public const string TAG_PlayerSprie = "PlayerSprite";
        /// <summary>
        /// Tag values must match tags defined in the project's tag list.
        /// </summary>
        public const string TAG_PalyerFeet = "PlayerFeet";
        public const string TAG_PlayerAttack = "PlayerAttack";
        public const string TAG_PlayerHead = "PlayerHead";
        public const string TAG_Enemy = "Enemy";
        /// <summary>
        /// ChunkManager checks its children for this tag when it builds its chunk list.
        /// </summary>
        public const string TAG_Chunk = "Chunk";
        public const string TAG_ChunkManager = "ChunkManager";
        public const string TAG_Activity = "Activity";
        public const string TAG_Fire = "Fire";
        public const string TAG_PlayerState = "PlayerState";
        public const string TAG_SaveSystem = "SaveSystem";
        public const string TAG_EyesBUFF = "EyesBUFF";
        /* SceneName */
        public const string SC_MainScene = "MainScene";
        /// <summary>
        /// To load a scene by name, the name must match a scene added to the build settings.
        /// </summary>
        public const string SC_GameStartMenu = "GameStartMenu";
    }
}
