/*
 * Names the layout of device-information records. ID gives an identifier for each record kind.
 * Each per-kind enum lists that kind's fields in order, so a member's value is the field's index.
 * StructVer gives the version for each kind. Members without explicit values count up from zero,
 * so inserting or reordering a member shifts every later index.
 */
namespace torneTec.HostCoreServer.DsimTypes
{
    /// <summary>
    /// The base kinds step by 0x100 from entry to submodule. A derived kind keeps its base's upper
    /// byte and has a nonzero low byte, e.g. the RPCU board is 0x501 under the board's 0x500.
    /// </summary>
    enum ID
    {
        /// <summary>
        /// This lies far above the 0x100 to 0x701 span of the other kind identifiers, so it cannot
        /// collide with them.
        /// </summary>
        DSIM_INFO_STRUCT_ID = 0x01000000,
        DSIM_ENTRY_STRUCT_ID = 0x100,
        DSIM_SYSTEM_STRUCT_ID = 0x200,
        DSIM_RACK_STRUCT_ID = 0x300,
        DSIM_UNIT_STRUCT_ID = 0x400,
        DSIM_BOARD_STRUCT_ID = 0x500,
        DSIM_RPCU_BOARD_STRUCT_ID = 0x501,
        DSIM_RPSCU_BOARD_STRUCT_ID = 0x502,
        DSIM_RPPU_BOARD_STRUCT_ID = 0x503,
        DSIM_MODULE_STRUCT_ID = 0x600,
        DSIM_MC_MODULE_STRUCT_ID = 0x601,
        DSIM_SC_PS_MODULE_STRUCT_ID = 0x602,
        DSIM_COM_MODULE_STRUCT_ID = 0x603,
        DSIM_SUP_MODULE_STRUCT_ID = 0x604,
        DSIM_CON_MODULE_STRUCT_ID = 0x605,
        DSIM_SUBMODULE_STRUCT_ID = 0x700,
        DSIM_TRX_SUBMODULE_STRUCT_ID = 0x701,
        /// <summary>
        /// These are virtual class values, not struct identifiers. Both share 0x00010000 and differ
        /// only in the 0x0000FF00 byte.
        /// </summary>
        DSIM_MODULE_SC_VIR_CLASS_ID = 0x00010100,
        DSIM_MODULE_PS_VIR_CLASS_ID = 0x00010200
    }

    /// <summary>
    /// Indices follow declaration order from zero, e.g. RoutingID is 5.
    /// </summary>
    enum dsim_info_t
    {
        structID,
        structVer,
        ConfigID,
        InfoID,
        enumCrc,
        RoutingID
    }

    /// <summary>
    /// Unlike dsim_info_t, this and every later field enum put ClassID at 2 and VirClassID at 3.
    /// Index 4 is pClass here, pSpecial for base kinds and pSub for derived kinds.
    /// </summary>
    enum dsim_entry_t
    {
        structID,
        structVer,
        ClassID,
        VirClassID,
        pClass,
        PtrCnt,
        pPtr,
        NodeSize
    }

    enum dsim_system_t
    {
        structID,
        structVer,
        ClassID,
        VirClassID,
        pSpecial,
        NameSize,
        pName,
        enumCrc,
        ConfigSectSize,
        ChangeCounter
    }

    enum dsim_rack_t
    {
        structID,
        structVer,
        ClassID,
        VirClassID,
        pSpecial,
        NameSize,
        pName,
        ConfigID,
        MaxUnitCnt,
        InfoID,
        RoutingID,
        RealUnitCnt
    }

    enum dsim_unit_t
    {
        structID,
        structVer,
        ClassID,
        VirClassID,
        pSpecial,
        NameSize,
        pName
    }

    /// <summary>
    /// The members count up without gaps, so RoutingID lands at index 30.
    /// </summary>
    enum dsim_board_t
    {
        structID,
        structVer,
        ClassID,
        VirClassID,
        pSpecial,
        NameSize,
        pName,
        DsNumber,
        Layer,
        SerialNo,
        HWVer,
        RoutPLID,
        ConfigMCVer,
        ConfigMCBfwVer,
        ConfigMCApplVer,
        LayerCnt,
        ConfigCrc,
        InfoCrc,
        ScSlotCnt,
        PsSlotCnt,
        ComSlotCnt,
        SupSlotCnt,
        ConSlotCnt,
        McSlotCnt,
        DigRoutPinCnt,
        DigRoutSize,
        pDigRout,
        AnaRoutPinCnt,
        AnaRoutSize,
        pAnaRout,
        RoutingID
    }

    enum dsim_rpcu_board_t
    {
        structID,
        structVer,
        ClassID,
        VirClassID,
        pSub,
        BfwVer,
        ApplVer,
        SysPlVer,
        IoPlHwVer,
        IoPlFwVer
    }

    enum dsim_rpscu_board_t
    {
        structID,
        structVer,
        ClassID,
        VirClassID,
        pSub
    }

    enum dsim_rppu_board_t
    {
        structID,
        structVer,
        ClassID,
        VirClassID,
        pSub
    }

    /// <summary>
    /// dsim_submodule_t declares the same members in the same order, so both map each field to the
    /// same index, e.g. Address is 15.
    /// </summary>
    enum dsim_module_t
    {
        structID,
        structVer,
        ClassID,
        VirClassID,
        pSpecial,
        NameSize,
        pName,
        DsNumber,
        Slot,
        SerialNo,
        HWVer,
        SWVer,
        PLVer,
        BFWVer,
        VariantVer,
        Address,
        GenericFlags
    }

    enum dsim_mc_module_t
    {
        structID,
        structVer,
        ClassID,
        VirClassID,
        pSub,
        MCType,
        BfwVer,
        ApplVer,
        ChipMaskRev,
        IoPLVer,
        ClockRate,
        RamMemSize,
        FlashMemSize,
        FlashBlockSize,
        TrxSlotCnt,
        ApplType,
        IoPLHwVer,
        SysPLVer
    }

    enum dsim_sc_ps_module_t
    {
        structID,
        structVer,
        ClassID,
        VirClassID,
        pSub,
        ChnlMaskCnt,
        pChnlMask,
        GlobalMaskCnt,
        pGlobalMask,
        SlotCnt,
        ChnlCnt,
        AnaPinCnt,
        DigInMask,
        DigOutMask,
        ChnlCntSlot,
        /// <summary>
        /// AnaChnlMap is implicitly 15. Because DigChnlMap is pinned at 23, indices 16 to 22 have
        /// no name. Inserting a member above this line would move AnaChnlMap but not DigChnlMap.
        /// </summary>
        AnaChnlMap,
        DigChnlMap = 23,
        /// <summary>
        /// IopChnlMap is pinned at 31, which leaves 24 to 30 unnamed. SignalTypeMask at 40 leaves
        /// 32 to 39 unnamed, and SlotOffset and DiagInfoMask follow as 41 and 42.
        /// </summary>
        IopChnlMap = 31,
        SignalTypeMask = 40,
        SlotOffset,
        DiagInfoMask
    }

    enum dsim_com_module_t
    {
        structID,
        structVer,
        ClassID,
        VirClassID,
        pSub,
        SlotCnt,
        ChnlCnt
    }

    enum dsim_sup_module_t
    {
        structID,
        structVer,
        ClassID,
        VirClassID,
        pSub,
        SlotCnt
    }

    enum dsim_con_module_t
    {
        structID,
        structVer,
        ClassID,
        VirClassID,
        pSub,
        SlotCnt
    }

    enum dsim_submodule_t
    {
        structID,
        structVer,
        ClassID,
        VirClassID,
        pSpecial,
        NameSize,
        pName,
        DsNumber,
        Slot,
        SerialNo,
        HWVer,
        SWVer,
        PLVer,
        BFWVer,
        VariantVer,
        Address,
        GenericFlags
    }

    enum dsim_trx_submodule_t
    {
        structID,
        structVer,
        ClassID,
        VirClassID,
        pSub,
        SlotCnt,
        IntMask,
        IntEdge,
        BaudRateMin,
        BaudRateMax,
        ModeMask,
        TrxType
    }

    /// <summary>
    /// These are the version constants for each kind, held as ints. Module, rack, SC/PS module and
    /// submodule are 0x200, and the rest are 0x100.
    /// </summary>
    struct StructVer
    {
        public const int DSIM_BOARD_STRUCT_VER = 0x100;
        public const int DSIM_COM_MODULE_STRUCT_VER = 0x100;
        public const int DSIM_CON_MODULE_STRUCT_VER = 0x100;
        public const int DSIM_ENTRY_STRUCT_VER = 0x100;
        public const int DSIM_INFO_STRUCT_VER = 0x100;
        public const int DSIM_MC_MODULE_STRUCT_VER = 0x100;
        public const int DSIM_MODULE_STRUCT_VER = 0x200;
        public const int DSIM_RACK_STRUCT_VER = 0x200;
        public const int DSIM_RPCU_BOARD_STRUCT_VER = 0x100;
        public const int DSIM_RPPU_BOARD_STRUCT_VER = 0x100;
        public const int DSIM_RPSCU_BOARD_STRUCT_VER = 0x100;
        public const int DSIM_SC_PS_MODULE_STRUCT_VER = 0x200;
        public const int DSIM_SUBMODULE_STRUCT_VER = 0x200;
        public const int DSIM_SUP_MODULE_STRUCT_VER = 0x100;
        public const int DSIM_SYSTEM_STRUCT_VER = 0x100;
        public const int DSIM_TRX_SUBMODULE_STRUCT_VER = 0x100;
        public const int DSIM_UNIT_STRUCT_VER = 0x100;
    }
}
