/// <summary>
/// Plain enumerations shared by the game's classes; the code shown only stores and compares their
/// values, and turns some names into text, such as in the list entries' object names and the event
/// entries' fallback text.
/// </summary>
public enum GeneTypes { Eyes, Ears, Snout, Body, Paw, Fur, Immunity }

public enum BiomeType { Grass, Desert, Tundra }

public enum FieldFloorType { Gras, Savanna, Tundra }

public enum FieldFunctionType { None, Empty, BirthPlace, FoodSource, Hidder, Obstacle }

/// <summary>
/// The values none and None mean different things in EnvironmentManager: none marks a field whose
/// future object has not been drawn yet, while None means that no object is placed, so
/// GetFieldObjectPrefab returns null for it without searching.
/// </summary>
public enum FieldObjectType { none, None, BerryBushGrass, BerryBushDesert, BerryBushTundra, Cactus, RabbitBurrow, DugUp, HighGrass, LowGrass, Nest, Snow, Stone, TreeOak, TreeFir, TreeAcacia }

public enum Sex { male, female, unDefined }

public enum AnimalState { TaskWant, TaskDone, NeedsFood }

public enum AnimalTasks { Nothing, Move, AttackPrey, AttackPredator, AttackEnvironment, Mate, Explore, CollectFood, DigUpFood }

public enum AgeLevel { Baby, Child, Teen, Adult, Old }

public enum GeneNames { EarsMedium, EarsBig, EyesNormal, SnoutNormal, SnoutFangs, SnoutBigNose, BodyNormal, BodyBig, BodyLean, PawNormal, PawBerry, PawClaw, PawDig, PawNo, FurColor1, FurColor2, FurColor3, FurColor4, ImmunityGene }

public enum EventName { NewAnimal, NewCarnivore, Rain, Draught, HotterClimate, CoolerClimate, SurpriseSex, Sickness }

public enum ObjectType { Berry, Meat, GenePoint }

public enum TreeState { Opaque }

public enum MusicTransitionType { DayToNight, NightToDay, PeacefulToTension, TensionToPeaceful }

public enum DamageReason { AnimalAttack, Cactus, Hunger, Predator, Sickness }

public enum ButtonType { GeneUnlocking, Achievements, EndDay }

public enum AbilityName { Move, Gather, Attack, Dig, Hear, Smell, See }

public enum AchievementNames { TutorialClickAnimal, TutorialMoveAnimal, TutorialScout, TutorialFood, TutorialFindAnimal, TutorialMate, TutorialSelectOtherAnimal, TutorialFindNest, TutorialBirth, TutorialAchievements, Have10Animals, Have20Animals, Have5Babies, Have50Berries, Have100Berries, BreedBigBodyBigNose, BreedDoubleDiggingPaw, BreedStrenght5, Survive30Days, Survive50Days, Survive100Days, Explore20SnowTiles, Explore20SavannaTiles, Explore30GrasTiles, Defeat10Predators, Defeat5moles, Find5Cacti }

/// <summary>
/// All is a filter value rather than a category: PopulateList and FilterAchievementButtons let
/// every achievement through for it.
/// </summary>
public enum AchievementTypes { All, Tutorial, Have, Breed, Survive, Explore, Other }
