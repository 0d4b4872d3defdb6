/*
 * Exposes a counter's accumulated object size, object count and run total.
 */
using System;

namespace TeltaTroMon
{
    // Execute()時に処理を分岐するためのインターフェース
    interface IS3Counter
    {
        Int64 GetSize();
        Int64 GetCount();

        int GetTotal();
    }
}
