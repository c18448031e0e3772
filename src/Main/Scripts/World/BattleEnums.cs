public enum AttackNature { Neutral, Physical, Termic, Electric,
                           Chemical, Nuclear, Spiritual, Energetic} // Attak/defense nature

public enum BattleableType {Mechanic, Human, Paranormal,
                            Alien, Mutant, Abomination }    // Battleable type to define group skills

public enum FormationPos { front, back }                // Where is the character mainly coverering (combat)
