/*
 * Module that only adds a fixed description; initialization runs the unchanged BaseModule
 * behaviour.
 */
using System;
using LorvaTor;

public class AudioModule : BaseModule
{
    #region Public Methods

    protected override void Initialize()
    {
        base.Initialize();
    }
    public override String GetModuleDescription()
    {
        return "Contains the prefab and the needed parts to play sounds";
    }
    #endregion Public Methods
}
