/*
 * Subclass of the barter-train job that adds nothing, so it behaves exactly like its base.
 */
using UnityEngine;

public class JobLogging : JobBuildingBarterTrain
{ }
