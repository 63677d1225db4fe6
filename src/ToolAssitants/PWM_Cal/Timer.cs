namespace WPF20201123.ToolAssitants.PWM_Cal
{
    /// <summary>
    /// The counter of the TMX PWM tab.
    /// </summary>
    public enum Timer { TM2, TM3 }

    /// <summary>
    /// The generator of the PWMG tab.
    /// </summary>
    public enum TimerE { PWMG0 }

    /// <summary>
    /// The chip series of the PWMG tab; Series3 has the extra K divider.
    /// </summary>
    public enum Series { Series1_4, Series2, Series3 }
}
