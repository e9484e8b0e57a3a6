/*
 * Registers the Бергштрихи rib item template with the module's dependency kernel under a fixed
 * module id.
 */
using System;
using BRASAREX.WelmeRen.Common;
using Ninject;

namespace BRASAREX.ContourLines;

public class БергштрихиМодуль : ModuleInfoBase
{
    public readonly Guid IdValue = new("1b8b437a-4e4f-4be4-99d1-f447c3cebefe");
    public override Guid Id => IdValue;
    public override void Initialize()
    {
        // After this binding, requests for IRibItemTemplate can resolve to an Бергштрихи instance.
        Kernel.Bind<IRibItemTemplate>().To<Бергштрихи>();
    }
    public override string DisplayName => "Бергштрихи";
    public override string GroupName => IoC.Language.Text(CommonUITextModule.RibItemsId);
    public override string IsLicensedStr => "EAAAADn4arQ/uJvf/w/ah4KMyrabzbJ/u8ft47kUqZMTVMrV";
    public override void Load() { }
}
