using System.Collections;

namespace hilos
{
    #region enums
	    /// <summary>
	    /// Es global para todos (un tipo de hilo tiene este estado)
	    /// </summary>
	    public enum hiloEstado
	    {
	        Corriendo,
	        Pause,
	        Cancelada,
	        Terminada
	    }
	#endregion

    /// <summary>
    /// Wraps a coroutine so it can be paused, resumed or stopped while Unity keeps iterating it.
    /// </summary>
    public class hilosKarate : IEnumerator
    {
        #region constructor
	        public hilosKarate(IEnumerator coroutine)
	        {
	            // A null coroutine makes the wrapper count as finished from the start.
	            this.Corrutina = coroutine;
	            Estado = hiloEstado.Corriendo;
	        }
		#endregion

		#region properties
			public hiloEstado Estado {get; private set;}
		    private IEnumerator Corrutina {get; set;}
		#endregion

		#region pública
		    /// <summary>
		    /// Reanuda el hilo (si estaba en pausa)
		    /// </summary>
		    public void Play() { if (this.IsCanceladaOrTerminada() || this.Estado == hiloEstado.Corriendo) { return; } this.Estado = hiloEstado.Corriendo; }
	
	        /// <summary>
	        /// Pausa el hilo.
	        /// </summary>
	        public void Pause() { if (this.IsCanceladaOrTerminada() || this.Estado == hiloEstado.Pause) { return; } this.Estado = hiloEstado.Pause; }
	
	        /// <summary>
	        /// Detiene el hilo.
	        /// </summary>
	        public void Stop() { if (this.IsCanceladaOrTerminada()) { return; } this.Corrutina = null; this.Estado = hiloEstado.Terminada; }
	
	        /// <summary>
	        /// ¿Está cancelado o terminado?
	        /// </summary>
	        public bool IsCanceladaOrTerminada() { return this.Estado == hiloEstado.Cancelada || this.Estado == hiloEstado.Terminada || this.Corrutina == null; }
	        
	        /// <summary>
	        /// Realice una sola de las actividades definidas en el hilo
	        /// http://msdn.microsoft.com/es-es/library/system.collections.ienumerator.movenext.aspx
	        /// </summary>
	        public bool MoveNext()
	        {
	            // Returning false here ends the coroutine as far as Unity is concerned.
	            if (this.IsCanceladaOrTerminada()) { return false; }
	            // While paused, returning true keeps the coroutine alive without advancing the
	            // inner one; Current is then null, so it waits one frame per call.
	            if (this.Estado == hiloEstado.Pause) { return true; }
	            return this.Corrutina.MoveNext();
	        }
	
	        /// <summary>
	        /// No es compatible con esto
	        /// http://msdn.microsoft.com/es-es/library/system.collections.ienumerator.reset.aspx
	        /// </summary>
	        public void Reset() { }
	
	        /// <summary>
	        /// Propiedad desde el System.Collections.IEnumerator
	        /// http://msdn.microsoft.com/es-es/library/283b8367.aspx
	        /// http://msdn.microsoft.com/es-es/library/system.collections.ienumerator.current.aspx
	        /// </summary>
	        public object Current { get { return (this.IsCanceladaOrTerminada() || this.Estado == hiloEstado.Pause) ? null : this.Corrutina.Current; } }
	    #endregion
    }

}
