/*
 * Named sequence timing that holds primitive timings in Times, filled through Add from operations;
 * SetModelFactory supplies the factory.
 */
using System.Collections.Generic;
using Common.Business.Interfaces.Factories;
using Common.Business.Interfaces.Operations;

namespace Common.Business.Interfaces.Models
{
    public interface ISequenceTiming
    {
        string Name { get; set; }
        IList<IPrimitiveTiming> Times { get; set; }

        void SetModelFactory(IModelFactory modelFactory);
        void Add(IOperation primitive);
        void Start();
    }
}
