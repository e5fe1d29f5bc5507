static const uint32_t inventory[] = { 0 };
