namespace ContentLibrary
{
    /// <summary>
    /// The type codes of a level file's objects, shared by the game's LevelReader and the content
    /// pipeline.
    /// </summary>
    public class GameObjectContent
    {
        public const int OBJECT_TYPE_PLAYER = 0;
        public const int ENERGY_BALL = 1;
        public const int DEFAULT_ENEMY = 2;
        public const int METAL_BLOCK = 3;
        public const int WOOD_BLOCK = 4;
        public const int METAL_CRATE = 5;
        public const int WOOD_CRATE = 6;
        public const int BUTTON = 7;
        public const int GATE = 8;
        public const int CANNON_TRAP = 9;
        public const int LASER_TRAP = 13;
        public const int EXPLOSIVE_BARREL = 15;
        public const int DIALOGUE_TRIGGER = 16;
        public const int FINAL_BOSS_FORM_2 = 17;
        public const int BOSS_3 = 18;
        public const int BOSS_2 = 19;
        public const int SUPER_ENEMY = 21;
        public const int SCIENTIST = 22;
    }
}
