/*
 * Job subtype that adds nothing, so it keeps the base job behaviour unchanged.
 */
using UnityEngine;

public class JobBarrier : Job
{ }
