/// <summary>
/// Enemy kinds, grouped by chapter and epoch. Values count up from 0 in declaration order, so
/// inserting an enemy shifts every later value. SpawnType repeats these names after its block
/// entries, so the numbers differ: BustedShotty is 0 here and 9 there.
/// </summary>
public enum EnemyType
{
    // Ch1
    BustedShotty,
    Shotty,
    CantankerousCat,
    ShottyCaptain,
    Boomy,
    Grabby,
    BigBoss,
    // Ch2
    Trooper,
    BurnTrooper,
    ShockTrooper,
    Helichomper,
    MegaTrooper,
    Peekaboom,
    // Ch3
    RedCultist,
    GreenCultist,
    BlueCultist,
    TearMonger,
    // Ch4
    DoomGaze,
    HypnoGaze,
    Oculoid,
    Oculord,
    // Ch5
    Nomnite,
    NomnerDriller,
    NomnerImpaler,
    NomnerHive,
    NomnerQueen,
    // Ch6
    MenacingStout,
    MenacingMoai,
    MenacingFist,
    // Ch7
    JunkPhone,
    JunkRadio,
    JunkTelevision,
    JunkMicrowave,
    EvilSatellite,
    // Ch8 
    BurnDroid,
    CryoDroid,
    HotHead,
    BrainFreeze,
    Cerebelle,
    GoldenPyramid,
    // T-Rex
    KiloPew,
    MegaPew,
    GigaPew,
    Rumble,
    Grumble,
    Bumble,
    Snapper,
    EliteSnapper,
    GrandSnapper,
    Pyroneon,
    Chameleon,
    Draconeon,
    Tumble,
    Invader,
    //Spaghetti Monster!
    Spaghetti,
    //Epoch 9
    ZombieMenacingMoai,
    Kurt,
    ScourgedNomnite,
    ScourgedNomnerDriller,
    ScourgedNomnerImpaler,
    ScourgedNomnerQueen,
    ScourgedNomnerHive,
    ScourgeLarva,
    //Epoch 10
    StarCat,
    Jaguaro,
    HypnoCat,
    MacrobeR,
    MacrobeG,
    MacrobeB,
    MacrobeY,
    MacrobeP,
    Vicky,
    MoonBat,
    Pumpking,
    InvaderZee,
    StarPirate,
    Davey,
    Jones,
    Nova,
    Debrissa,
    // Epoch 11
    JadeLion,
    PlasmaEater,
    /// <summary>
    /// In SpawnType, Duke sits 14 higher, because of the block entries added between enemy groups
    /// there.
    /// </summary>
    Duke
}
