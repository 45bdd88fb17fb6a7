/*
 * Delegate type for handlers that take a sender and PlanCreateCellProgressEventArgs and return
 * nothing.
 */
using System;
namespace VeldeVo.ZL.GARTEREL.ViewModels
{
    public delegate void PlanCreateCellProgressEventHandler(Object sender, PlanCreateCellProgressEventArgs e);
}
